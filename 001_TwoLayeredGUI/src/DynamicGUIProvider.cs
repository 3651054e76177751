using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using TwoLayeredGUI.FileSystem;
using TwoLayeredGUI.ValueInput;
using TwoLayeredGUI.Wizard;

namespace TwoLayeredGUI
{
	/// <summary>
	/// A GUI provider that allows to dynamically add specific GUI providers.
	/// </summary>
	/// <remarks>
	/// <para>An instance of the class can be populated with arbitrary independent GUI providers. A consumer can then use the instance to ask whether a certain type
	/// of provider exists. The provider can be used to access the provider asked for or to default back to a fallback provider.</para>
	/// <para>It is possible to overwrite a provider registration, and that is by default enabled. Set <see cref="AllowOverwrite"/> to <see langword="false"/> to
	/// disable provider overwrites.</para>
	/// <para>The type is good to wire up the GUI layers of a maintenance tool. Top-level logic can get the GUI provider and pass it to all needed components of
	/// the application, so that they can retrieve and provide GUI components as needed. Some of these components may even require GUI components from other,
	/// weaker configured GUI providers, so the DynamicGUIProvider implements a fallback mechanism. The fallback feature also allows to implement in an application
	/// simple fall back to a not very featureful GUI provider, e.g. desktop GUI fall back to console interface.</para>
	/// </remarks>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "TwoLayeredGUI interfaces have a high coupling by design.")]
	public sealed class DynamicGUIProvider : IGUIProvider
	{
		/// <summary>
		/// Keyed by the interface type given at registration, so a provider is found only under
		/// that exact interface and not under any base or derived interface it also implements.
		/// </summary>
		private readonly Dictionary<Type, Object> providers = new Dictionary<Type, Object>();
		private IGUIProvider fallback = null;
		private Boolean allowOverwrite = true;

		/// <summary>
		/// Set whether overwriting previous provider registrations is allowed.
		/// </summary>
		public Boolean AllowOverwrite
		{
			get { return allowOverwrite; }
			set { allowOverwrite = value; }
		}

		/// <summary>
		/// The fallback GUI provider to use.
		/// </summary>
		/// <remarks>
		/// <para><see langword="null"/> is valid.</para>
		/// </remarks>
		public IGUIProvider Fallback
		{
			get { return fallback; }
			set { fallback = value; }
		}

		/// <summary>
		/// Indicates whether <see cref="Fallback"/> is not <see langword="null"/>.
		/// </summary>
		public Boolean HasFallback
		{
			get { return fallback != null; }
		}

		/// <summary>
		/// Register a provider.
		/// </summary>
		/// <typeparam name="T">The interface type that is offered by <paramref name="provider"/> and intended to be accessed by <see cref="DynamicGUIProvider"/> consumers.</typeparam>
		/// <param name="provider">The provider object.</param>
		/// <remarks>
		/// <para>Specify the most-derived interface type to serve as <typeparamref name="T"/> that the provider type offers, so that <see cref="DynamicGUIProvider"/> consumers may access
		/// the members of the provider type through the interface type.</para>
		/// </remarks>
		public void RegisterProvider<T>(T provider)
			where T : class
		{
			CheckProviderType(typeof(T));
			if (provider == null)
				throw new ArgumentNullException("provider");
			// With overwrites allowed, a second registration for the same interface silently
			// replaces the first.
			if (!allowOverwrite && providers.ContainsKey(typeof(T)))
				throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "There is already a registered provider for provider type {0}, and overwriting providers is disabled.", typeof(T)));
			providers[typeof(T)] = provider;
		}

		/// <summary>
		/// Only interfaces are accepted as keys, on both registration and lookup, so a class type
		/// fails loudly instead of quietly never matching.
		/// </summary>
		private static void CheckProviderType(Type type)
		{
			if (!type.IsInterface)
				throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "The type {0} provided as a provider type is not an interface.", type));
		}

		private T GetProvider<T>()
			where T : class
		{
			CheckProviderType(typeof(T));
			Object provider;
			if (providers.TryGetValue(typeof(T), out provider))
				return (T)provider;
			return null;
		}

		/// <summary>
		/// A locally registered provider always wins; the fallback is consulted only when none is
		/// registered, and a null from the fallback as well ends in NotSupportedException rather
		/// than a null result.
		/// </summary>
		private T RequireProvider<T>(Func<T> fallbackFunc)
			where T : class
		{
			var requestedGUIType = (T)GetProvider<T>();
			if (requestedGUIType == null)
			{
				if (fallbackFunc != null)
					requestedGUIType = fallbackFunc();
				if (requestedGUIType == null)
					throw new NotSupportedException(String.Format(CultureInfo.InvariantCulture, "This object does not offer a provider of type {0}.", typeof(T)));
			}
			return requestedGUIType;
		}

		#region IGUIProvider メンバ

		public IMessageBoxProvider MessageBox
		{
			get
			{
				// The lambda reads the fallback only when invoked, so a fallback without its own
				// registration may in turn defer to its own fallback or throw.
				return RequireProvider<IMessageBoxProvider>(HasFallback ? (() => fallback.MessageBox) : (Func<IMessageBoxProvider>)null);
			}
		}

		public Boolean SupportsMessageBox
		{
			get
			{
				var messageBox = GetProvider<IMessageBoxProvider>();
				// Answers without building anything, so callers can test first and avoid the
				// NotSupportedException that MessageBox would throw.
				return messageBox != null || (HasFallback && fallback.SupportsMessageBox);
			}
		}

		public IInputBoxProvider InputBox
		{
			get
			{
				return RequireProvider<IInputBoxProvider>(HasFallback ? (() => fallback.InputBox) : (Func<IInputBoxProvider>)null);
			}
		}

		public Boolean SupportsInputBox
		{
			get
			{
				var inputBox = GetProvider<IInputBoxProvider>();
				return inputBox != null || (HasFallback && fallback.SupportsInputBox);
			}
		}

		public IProgressDialogProvider ProgressDialog
		{
			get
			{
				return RequireProvider<IProgressDialogProvider>(HasFallback ? (() => fallback.ProgressDialog) : (Func<IProgressDialogProvider>)null);
			}
		}

		public Boolean SupportsProgressDialog
		{
			get
			{
				var progressDialog = GetProvider<IProgressDialogProvider>();
				return progressDialog != null || (HasFallback && fallback.SupportsProgressDialog);
			}
		}

		public IFileDialogProvider FileDialog
		{
			get
			{
				return RequireProvider<IFileDialogProvider>(HasFallback ? (() => fallback.FileDialog) : (Func<IFileDialogProvider>)null);
			}
		}

		public Boolean SupportsFileDialog
		{
			get
			{
				var fileDialog = GetProvider<IFileDialogProvider>();
				return fileDialog != null || (HasFallback && fallback.SupportsFileDialog);
			}
		}

		public IDirectoryDialogProvider DirectoryDialog
		{
			get
			{
				return RequireProvider<IDirectoryDialogProvider>(HasFallback ? (() => fallback.DirectoryDialog) : (Func<IDirectoryDialogProvider>)null);
			}
		}

		public Boolean SupportsDirectoryDialog
		{
			get
			{
				var directoryDialog = GetProvider<IDirectoryDialogProvider>();
				return directoryDialog != null || (HasFallback && fallback.SupportsDirectoryDialog);
			}
		}

		public IWizardDialogProvider WizardDialog
		{
			get
			{
				return RequireProvider<IWizardDialogProvider>(HasFallback ? (() => fallback.WizardDialog) : (Func<IWizardDialogProvider>)null);
			}
		}

		public Boolean SupportsWizardDialog
		{
			get
			{
				var wizardDialog = GetProvider<IWizardDialogProvider>();
				return wizardDialog != null || (HasFallback && fallback.SupportsWizardDialog);
			}
		}

		public IDialogBoxProvider DialogBox
		{
			get
			{
				return RequireProvider<IDialogBoxProvider>(HasFallback ? (() => fallback.DialogBox) : (Func<IDialogBoxProvider>)null);
			}
		}

		public Boolean SupportsDialogBox
		{
			get
			{
				var dialogBox = GetProvider<IDialogBoxProvider>();
				return dialogBox != null || (HasFallback && fallback.SupportsDialogBox);
			}
		}

		#endregion
	}
}
