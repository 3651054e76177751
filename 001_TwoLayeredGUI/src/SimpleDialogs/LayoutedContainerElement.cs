/*
 * Stores one layout value of type TLayoutInfo per child, keyed by the element through
 * DialogElementIdentityComparer. Setting a value again overwrites the old one, and a lookup with
 * nothing stored returns false with a default value.
 */
using System;
using System.Collections.Generic;

namespace TwoLayeredGUI.SimpleDialogs {
	/// <summary>
	/// A basic implementation for <see cref="ContainerElement"/> subclasses that allows saving layout information for child elements.
	/// </summary>
	public abstract class LayoutedContainerElement<TLayoutInfo> : ContainerElement {
		private readonly Dictionary<DialogElement, TLayoutInfo> layoutInfos = new Dictionary<DialogElement, TLayoutInfo>(new DialogElementIdentityComparer());

		protected LayoutedContainerElement() {
		}

		public void SetLayoutInfo(DialogElement element, TLayoutInfo info) {
			if(element == null) {
				throw new ArgumentNullException("element");
			}
			// For a non-nullable value type TLayoutInfo this comparison is never true, so nothing
			// is rejected.
			if(info == null) {
				throw new ArgumentNullException("info");
			}

			layoutInfos[element] = info;
		}

		public bool TryGetLayoutInfo(DialogElement element, out TLayoutInfo info) {
			if(element == null) {
				throw new ArgumentNullException("element");
			}

			return layoutInfos.TryGetValue(element, out info);
		}
	}
}
