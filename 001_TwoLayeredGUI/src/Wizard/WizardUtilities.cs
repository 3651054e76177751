/*
 * Extension helpers for wizards: a recursive check for whether a wizard tree holds any page, a
 * launch overload that supplies a new factory directory, builders for text pages, and reflection
 * lookups. The lookups find the settings type of a page type, or the settings types a GUI factory
 * serves for a given GUI type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI.Wizard
{
	#region WizardUtilities
	/// <summary>
	/// Provides basic functionality for working with wizard.
	/// </summary>
	[Serializable]
	public static class WizardUtilities
	{
		/// <summary>
		/// True if the wizard has its own pages or if any sub-wizard, searched depth-first, has
		/// some; a wizard whose whole subtree has no pages yields false.
		/// </summary>
		public static Boolean HasPages<TSettings>(this IRunnableWizard<TSettings> wizard)
			where TSettings : class
		{
			if (wizard == null)
				throw new ArgumentNullException("wizard");

			if (wizard.PageCount > 0)
				return true;

			for (Int32 i = wizard.SubWizardCount - 1; i >= 0; i--)
			{
				if (wizard.GetSubWizard(i).HasPages())
					return true;
			}

			return false;
		}

		public static void LaunchWizard<TSettings, TGui>(this IWizardDisplay<TSettings, TGui> display, IRunnableWizard<TSettings> wizard, TSettings settings)
			where TSettings : class
		{
			if (display == null)
				throw new ArgumentNullException("display");

			// A new WizardGuiFactoryDirectory is created for every launch.
			display.LaunchWizard(wizard, settings, new WizardGuiFactoryDirectory<TGui>());
		}

		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "A satisfying modularity can only be achieved like this.")]
		public static TextPage<TSettings> AddTextPage<TSettings>(this ICollection<WizardPage<TSettings>> pages, string title, string text)
			where TSettings : class
		{
			return AddTextPage(pages, title, text, false);
		}

		/// <summary>
		/// The page is added to pages and also returned, so the caller can adjust it further.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "A satisfying modularity can only be achieved like this.")]
		public static TextPage<TSettings> AddTextPage<TSettings>(this ICollection<WizardPage<TSettings>> pages, string title, string text, Boolean allowFinish)
			where TSettings : class
		{
			if (pages == null)
				throw new ArgumentNullException("pages");

			TextPage<TSettings> page = new TextPage<TSettings>(title, text)
			{
				AllowFinish = allowFinish,
			};

			pages.Add(page);

			return page;
		}

		/// <summary>
		/// Walks the base-class chain from pageType to the first WizardPage&lt;X&gt; and returns X;
		/// for class P : WizardPage&lt;S&gt; the result is S. Returns null if X is still open, as
		/// with an unbound generic page type. Throws ArgumentException if no such base exists.
		/// </summary>
		public static Type GetPageSettingsType(this Type pageType)
		{
			if (pageType == null)
				throw new ArgumentNullException("pageType");

			Type genericBaseType = typeof(WizardPage<>);

			for (Type type = pageType; type != null; type = type.BaseType)
			{
				// GetGenericTypeDefinition throws for a non-generic type, so non-generic classes
				// in the chain are skipped.
				if (type.IsGenericType && type.GetGenericTypeDefinition() == genericBaseType)
				{
					if (type.ContainsGenericParameters)
						return null;

					return type.GetGenericArguments()[0];
				}
			}

			throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "{0} does not inherit from {1}.", pageType.FullName, genericBaseType.FullName));
		}

		/// <summary>
		/// Collects S from every IWizardGuiFactory&lt;S, TGui&gt; the type implements whose second
		/// argument is exactly TGui. Example: a factory implementing IWizardGuiFactory&lt;A, G&gt;
		/// and IWizardGuiFactory&lt;B, G&gt; yields A and B for TGui = G. Throws ArgumentException
		/// when there is none.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "There is no meaningful typed parameter that would imply the generic argument for this method.")]
		public static Type[] GetPageGuiFactorySettingsTypes<TGui>(this Type factoryType)
		{
			if (factoryType == null)
				throw new ArgumentNullException("factoryType");

			List<Type> types = new List<Type>();
			Type genericInterfaceType = typeof(IWizardGuiFactory<,>);
			
			foreach (Type type in factoryType.GetInterfaces())
			{
				// The same rule as above applies: non-generic interfaces on the factory type
				// are skipped.
				if (type.IsGenericType && type.GetGenericTypeDefinition() == genericInterfaceType)
				{
					Type[] interfaceGenericArguments = type.GetGenericArguments();
					
					if (interfaceGenericArguments[1] == typeof(TGui))
					{
						// When the settings argument is still a generic parameter, an empty array
						// is returned at once, even if other matches were already collected.
						if (interfaceGenericArguments[0].IsGenericParameter)
							return new Type[0];

						types.Add(interfaceGenericArguments[0]);
					}
				}
			}

			if (types.Count <= 0)
				throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "{0} does not implement {1} for the GUI base type {2}.", factoryType.FullName, genericInterfaceType.FullName, typeof(TGui).FullName));

			return types.ToArray();
		}

	}
	#endregion

	#region WizardValidationEventArgs<TSettings>
	/// <summary>
	/// Event data for page validation; IsValid starts true.
	/// </summary>
	[Serializable]
	public sealed class WizardValidationEventArgs<TSettings> : WizardControllerEventArgs<TSettings> where TSettings : class
	{
		#region Variables of the Class
		private Boolean isValid = true;
		#endregion

		#region Constructors and the Finalizer
		public WizardValidationEventArgs(IWizardController<TSettings> controller) :
			base(controller)
		{
		}
		#endregion

		#region Properties of the Class
		/// <summary>
		/// Returns the value that specifies whether the validation passed or failed.
		/// </summary>
		public Boolean IsValid
		{
			get { return isValid; }
		}
		#endregion

		#region Methods of the Class
		/// <summary>
		/// Leaves the flag unchanged, so once SetInvalid has been called IsValid stays false.
		/// </summary>
		public void SetValid()
		{
		}

		public void SetInvalid()
		{
			isValid = false;
		}
		#endregion
	}
	#endregion
}
