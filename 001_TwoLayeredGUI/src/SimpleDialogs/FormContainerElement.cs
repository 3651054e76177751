/*
 * Plain concrete container that adds nothing to ContainerElement's child list and disabled-state
 * propagation.
 */
namespace TwoLayeredGUI.SimpleDialogs {
	public class FormContainerElement : ContainerElement {
	}
}
