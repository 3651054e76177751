using System;
using System.IO;
using TwoLayeredGUI.ValueInput.Validators;

namespace TwoLayeredGUI.FileSystem
{
	/// <summary>
	/// A validator that allows to validate that a certain file (not directory) exists or is missing.
	/// </summary>
	[Serializable]
	public class FileExistsValidator : ValueValidator<String>
	{
		/// <summary>
		/// The default <see cref="ExistenceMessage"/>.
		/// </summary>
		public static readonly String DefaultExistenceMessage = "The file \"{0}\" is existing.";
		/// <summary>
		/// The default <see cref="AbsenceMessage"/>.
		/// </summary>
		public static readonly String DefaultAbsenceMessage = "The file \"{0}\" is missing.";
		private String existenceMessage = DefaultExistenceMessage;
		private String absenceMessage = DefaultAbsenceMessage;
		private Boolean requireExistence = true;

		/// <summary>
		/// Constructs a new validator.
		/// </summary>
		public FileExistsValidator()
		{
		}

		/// <summary>
		/// Constructs a new validator with initial value for <see cref="RequireExistence"/>.
		/// </summary>
		/// <param name="requireExistence">The value for <see cref="RequireExistence"/>.</param>
		public FileExistsValidator(Boolean requireExistence)
		{
			this.requireExistence = requireExistence;
		}

		/// <summary>
		/// The error message when the value is validated as <c>true</c> and <see cref="RequireExistence"/> is <c>false</c>. Contains a "{0}"-placeholder for the path of the existing file.
		/// </summary>
		/// <remarks>
		/// <para>It is <see cref="DefaultExistenceMessage"/> by default.</para>
		/// </remarks>
		public String ExistenceMessage
		{
			get { return existenceMessage; }
			set { existenceMessage = value ?? ""; }
		}

		/// <summary>
		/// The error message when the value is validated as <c>false</c> and <see cref="RequireExistence"/> is <c>true</c>. Contains a "{0}"-placeholder for the path of the missing file.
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
		/// Checks the file existence.
		/// </summary>
		/// <param name="info">The information about the path to validate.</param>
		protected override void DoValidate(ValidationInfo<String> info)
		{
			if (requireExistence)
			{
				if (!File.Exists(info.Value))
					AddError(absenceMessage, info.Value);
			}
			else
			{
				if (File.Exists(info.Value))
					AddError(existenceMessage, info.Value);
			}
		}
	}
}
