/*
 * Immutable pair of an element representation and an optional separate label. The element is
 * required, while a null label simply makes HasSeparateLabel false.
 */
using System;

namespace TwoLayeredGUI.SimpleDialogs {
	/// <remarks>
	/// This class is immutable.
	/// </remarks>
	public sealed class LabeledElement<TElement> where TElement : class {
		private readonly TElement element;
		private readonly TElement label;

		public LabeledElement(TElement element) {
			if(element == null) {
				throw new ArgumentNullException("element");
			}

			this.element = element;
		}

		public LabeledElement(TElement element, TElement label)
			: this(element) {
			// The label may be null here; the element check has already run in the chained
			// constructor.
			this.label = label;
		}

		public TElement Element {
			get {
				return element;
			}
		}

		public bool HasSeparateLabel {
			get {
				return label != null;
			}
		}

		public TElement Label {
			get {
				return label;
			}
		}
	}
}
