/*
 * Keeps an ordered list of child elements whose insertions and replacements report back to the
 * owning container. Each new child takes on the container's disabled state, and a replaced child
 * is released from it. The same list serves both the public ChildElements and the enumeration that
 * DialogElement walks to push state down.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TwoLayeredGUI.SimpleDialogs {
	public abstract class ContainerElement : DialogElement {
		private sealed class ChildList : Collection<DialogElement> {
			private readonly ContainerElement owner;

			public ChildList(ContainerElement owner) {
				if(owner == null) {
					throw new ArgumentNullException("owner");
				}

				this.owner = owner;
			}

			protected override void InsertItem(int index, DialogElement item) {
				if(item == null) {
					throw new ArgumentNullException("item");
				}

				base.InsertItem(index, item);
				owner.ChildAdded(item);
			}

			protected override void SetItem(int index, DialogElement item) {
				if(item == null) {
					throw new ArgumentNullException("item");
				}

				// The old item is read before it is overwritten, so it can still be released once
				// the new one is stored.
				DialogElement oldItem = this[index];
				base.SetItem(index, item);
				owner.ChildRemoved(oldItem);
				owner.ChildAdded(item);
			}
		}

		private readonly ChildList children;

		protected ContainerElement() {
			children = new ChildList(this);
		}

		protected sealed override IEnumerable<DialogElement> ProvideChildElements() {
			return children;
		}

		public IList<DialogElement> ChildElements {
			get {
				return children;
			}
		}
	}
}
