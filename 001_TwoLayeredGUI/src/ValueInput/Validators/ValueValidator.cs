using System;
using System.Collections.Generic;
using System.Globalization;

namespace TwoLayeredGUI.ValueInput.Validators
{
	/// <summary>
	/// The base class for all validators validating values.
	/// </summary>
	/// <typeparam name="TValue">The base value type all derivatives can validate.</typeparam>
	[Serializable]
	public abstract class ValueValidator<TValue>
	{
		/// <summary>
		/// One shared list per validator instance: each Validate call overwrites the previous
		/// result, so the same instance should not validate on several threads at once.
		/// </summary>
		private readonly IList<String> errorMessages = new List<String>();

		#region perform validation

		/// <summary>
		/// The derivative's validation method. This is the only method that shall add into <see cref="ErrorMessages"/>.
		/// </summary>
		/// <param name="info">The information about the value to validate.</param>
		protected abstract void DoValidate(ValidationInfo<TValue> info);

		/// <summary>
		/// Validates the given value using the given access class.
		/// </summary>
		/// <param name="info">The information about the value to validate.</param>
		/// <returns><see langword="true"/> if no errors were found; <see langword="false"/> otherwise.</returns>
		public Boolean Validate(ValidationInfo<TValue> info)
		{
			if (info == null)
				throw new ArgumentNullException("info");

			// Clearing before DoValidate means ErrorMessages and HasErrors always describe only
			// the most recent value.
			errorMessages.Clear();
			this.DoValidate(info);
			// An empty error list means valid; DoValidate signals failure only by calling
			// AddError, never by a return value.
			return errorMessages.Count <= 0;
		}

		#endregion

		#region define outcome

		/// <summary>
		/// Adds an error message to <see cref="ErrorMessages"/> identified by a custom format string.
		/// </summary>
		/// <param name="format">The format string pattern. Uses <see cref="String.Format(IFormatProvider, String, Object[])"/> syntax identifying
		/// arguments with an index from 0 to the size of <paramref name="args"/>.</param>
		/// <param name="args">The format string arguments.</param>
		/// <exception cref="ArgumentNullException"><paramref name="format"/> or <paramref name="args"/> are <see langword="null"/>.</exception>
		/// <exception cref="FormatException"><paramref name="format"/> is not a valid composite format string with respect to <paramref name="args"/>.</exception>
		protected void AddError(String format, params Object[] args)
		{
			if (format == null)
				throw new ArgumentNullException("format");
			if (args == null)
				throw new ArgumentNullException("args");
			// Formatted with the current culture, as these messages are meant for the user; a bad
			// format string throws here, inside DoValidate.
			errorMessages.Add(String.Format(CultureInfo.CurrentCulture, format, args));
		}

		#endregion

		#region public utilities

		/// <summary>
		/// Gets a value indicating whether the value is invalid.
		/// </summary>
		/// <returns><see langword="true"/> if the value is invalid; <see langword="false"/> otherwise.</returns>
		public Boolean HasErrors
		{
			get { return errorMessages.Count > 0; }
		}

		/// <summary>
		/// Gets a collection of error messages for the current value.
		/// </summary>
		public IEnumerable<String> ErrorMessages
		{
			get { return errorMessages; }
		}

		#endregion
	}
}
