using System;
using System.IO;
using TwoLayeredGUI.ValueInput.Validators;

namespace TwoLayeredGUI.FileSystem
{
	/// <summary>
	/// A validator that allows to validate that a certain directory exists or is missing.
	/// </summary>
	[Serializable]
	public class DirectoryExistsValidator : ValueValidator<String>
	{
		/// <summary>
		/// The default <see cref="ExistenceMessage"/>.
		/// </summary>
		public static readonly String DefaultExistenceMessage = "The directory \"{0}\" is existing.";
		/// <summary>
		/// The default <see cref="AbsenceMessage"/>.
		/// </summary>
		public static readonly String DefaultAbsenceMessage = "The directory \"{0}\" is missing.";
		private String existenceMessage = DefaultExistenceMessage;
		private String absenceMessage = DefaultAbsenceMessage;
		private Boolean requireExistence = true;

		/// <summary>
		/// Constructs a new validator.
		/// </summary>
		public DirectoryExistsValidator()
		{
		}

		/// <summary>
		/// Constructs a new validator with initial value for <see cref="RequireExistence"/>.
		/// </summary>
		/// <param name="requireExistence">The value for <see cref="RequireExistence"/>.</param>
		public DirectoryExistsValidator(Boolean requireExistence)
		{
			this.requireExistence = requireExistence;
		}

		/// <summary>
		/// The error message when the value is validated as <c>true</c> and <see cref="RequireExistence"/> is <c>false</c>. Contains a "{0}"-placeholder for the path of the existing directory.
		/// </summary>
		/// <remarks>
		/// <para>It is <see cref="DefaultExistenceMessage"/> by default.</para>
		/// </remarks>
		public String ExistenceMessage
		{
			get { return existenceMessage; }
			// Null is stored as "", so AddError never receives a null format; an empty message
			// still counts as an error.
			set { existenceMessage = value ?? ""; }
		}

		/// <summary>
		/// The error message when the value is validated as <c>false</c> and <see cref="RequireExistence"/> is <c>true</c>. Contains a "{0}"-placeholder for the path of the missing directory.
		/// </summary>
		/// <remarks>
		/// <para>It is <see cref="DefaultAbsenceMessage"/> by default.</para>
		/// </remarks>
		public String AbsenceMessage
		{
			get { return absenceMessage; }
			set { absenceMessage = value ?? ""; }
		}

		/// <summary>
		/// The requirement state to enforce on input.
		/// </summary>
		/// <remarks>
		/// <para>It is <see langword="true"/> by default.</para>
		/// </remarks>
		public Boolean RequireExistence
		{
			get { return requireExistence; }
			set { requireExistence = value; }
		}

		/// <summary>
		/// Checks the directory existence.
		/// </summary>
		/// <param name="info">The information about the path to validate.</param>
		protected override void DoValidate(ValidationInfo<String> info)
		{
			// Existence is checked with Directory.Exists, which gives false for a null, empty or
			// invalid path, so with the default setting such input is reported as missing.
			if (requireExistence)
			{
				if (!Directory.Exists(info.Value))
					AddError(absenceMessage, info.Value);
			}
			else
			{
				// With existence forbidden, a path naming a file passes, since only directories
				// are checked.
				if (Directory.Exists(info.Value))
					AddError(existenceMessage, info.Value);
			}
		}
	}
}
