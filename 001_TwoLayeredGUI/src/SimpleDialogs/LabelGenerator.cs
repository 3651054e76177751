/*
 * Base for generators that build a separate label representation for an element's representation.
 * Generate checks both inputs and delegates to the subclass's CreateLabel. It refuses a null
 * result by throwing InvalidOperationException, which names the concrete generator type. The
 * owning DialogGenerator is stored at construction and exposed internally.
 */
using System;
using System.Globalization;

namespace TwoLayeredGUI.SimpleDialogs {
	public abstract class LabelGenerator<TElement> where TElement : class {
		private readonly DialogGenerator<TElement> dialogGenerator;

		protected abstract TElement CreateLabel(object labelInfo, TElement dialogElementRepresentation);

		protected LabelGenerator(DialogGenerator<TElement> dialogGenerator) {
			if(dialogGenerator == null) {
				throw new ArgumentNullException("dialogGenerator");
			}

			this.dialogGenerator = dialogGenerator;
		}

		internal DialogGenerator<TElement> DialogGenerator {
			get {
				return dialogGenerator;
			}
		}

		internal TElement Generate(object labelInfo, TElement dialogElementRepresentation) {
			if(labelInfo == null) {
				throw new ArgumentNullException("labelInfo");
			}
			if(dialogElementRepresentation == null) {
				throw new ArgumentNullException("dialogElementRepresentation");
			}

			TElement result = CreateLabel(labelInfo, dialogElementRepresentation);

			if(result == null) {
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "The label generator of type {0} returned null.", GetType()));
			}

			return result;
		}
	}
}
