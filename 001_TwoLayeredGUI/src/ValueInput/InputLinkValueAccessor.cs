/*
 * Presents an array of input control links as an indexable sequence of their current values.
 * Reading or writing an index goes straight to that link's Value, and enumeration reads each
 * link's Value lazily as it is reached. The caller's array is stored as is, so later changes to
 * its elements show through here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TwoLayeredGUI.ValueInput {
    public class InputLinkValueAccessor:IArray<object> {
        private readonly IInputControlLink[] links;

        public InputLinkValueAccessor(IInputControlLink[] links) {
            if(links == null) {
                throw new ArgumentNullException("links");
            }
            if(links.Any(link => link == null)) {
                throw new ArgumentNullException("links contained a null element.");
            }
            this.links = links;
        }

        public object this[int index] {
            get {
                return this.links[index].Value;
            }
            set {
                this.links[index].Value = value;
            }
        }

        public int Count {
            get {
                return this.links.Length;
            }
        }

        public IEnumerator<object> GetEnumerator() {
            return this.links.Select(link => link.Value)
                         .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return this.links.Select(link => link.Value)
                         .GetEnumerator();
        }
    }
}
