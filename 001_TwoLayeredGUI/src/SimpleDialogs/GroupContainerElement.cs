/*
 * ElementGroup keeps toggle elements mutually exclusive, like a radio-button group: it watches
 * each member's PropertyChanged and, when one becomes activated, deactivates all the others.
 * GroupContainerElement is a plain concrete container.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TwoLayeredGUI.SimpleDialogs {
	/// <summary>
	/// A management structure for collections of <see cref="GroupedToggleElement"/> objects.
	/// </summary>
	public class ElementGroup {
		private readonly ISet<GroupedToggleElement> toggleElements = new HashSet<GroupedToggleElement>(new DialogElementIdentityComparer());

		internal void Add(GroupedToggleElement element) {
			if(element == null) {
				throw new ArgumentNullException("element");
			}

			// A newcomer that joins a group which already has an active member is switched off
			// first, so the group keeps its single active member.
			if(toggleElements.Any(el => el.IsActivated)) {
				element.IsActivated = false;
			}
			element.PropertyChanged += ProcessToggling;
			toggleElements.Add(element);
		}

		internal void Remove(GroupedToggleElement element) {
			if(element == null) {
				throw new ArgumentNullException("element");
			}

			element.PropertyChanged -= ProcessToggling;
			toggleElements.Remove(element);
		}

		private void ProcessToggling(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			if(CommonUtilities.IncludesProperty(e, "IsActivated")) {
				var source = (GroupedToggleElement)sender;
				if(source.IsActivated) {
					// Deactivating the others re-enters this handler for each of them, but their
					// IsActivated is now false, so nothing cascades further.
					foreach(var el in toggleElements) {
						if(el != source) {
							el.IsActivated = false;
						}
					}
				}
			}
		}
	}

	public class GroupContainerElement : ContainerElement {
	}
}
