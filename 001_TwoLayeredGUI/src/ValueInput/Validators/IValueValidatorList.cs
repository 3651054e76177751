/*
 * Two validator contracts: an untyped container that validates object values, and a typed list of
 * ValueValidator items that also validates typed values. In both, ValidateAll returns an array of
 * strings while Validate returns a single bool.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.ValueInput.Validators
{
    public interface IValueValidatorContainer
    {
        bool HasValidators { get; }
        string[] ValidateAll(ValidationInfo<object> info);
        bool Validate(ValidationInfo<object> info);
    }

    public interface IValueValidatorList<TValue>
        : IList<ValueValidator<TValue>>, IValueValidatorContainer
    {
        string[] ValidateAll(ValidationInfo<TValue> info);
        bool Validate(ValidationInfo<TValue> info);
    }
}
