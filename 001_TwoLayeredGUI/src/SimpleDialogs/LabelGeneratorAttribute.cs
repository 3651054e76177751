/*
 * Class-level attribute that records a label type; a class may carry several of them, and
 * subclasses do not inherit them.
 */
using System;

namespace TwoLayeredGUI.SimpleDialogs {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public sealed class LabelGeneratorAttribute : Attribute {
		private readonly Type labelType;

		public LabelGeneratorAttribute(Type labelType) {
			if(labelType == null) {
				throw new ArgumentNullException("labelType");
			}

			this.labelType = labelType;
		}

		public Type LabelType {
			get {
				return labelType;
			}
		}
	}
}
