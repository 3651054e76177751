using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using TwoLayeredGUI.Debug;

namespace TwoLayeredGUI.Wizard
{
    /// <summary>
    /// A directory of GUI factories that allows an efficient lookup based on the type of the
    /// <see cref="WizardPage{TSettings}"/> from which a GUI instance is required.
    /// The factories are stored in an optimized form that allows a wide range of factories as
    /// well as a direct mapping between a given <see cref="WizardPage{TSettings}"/> type and a
    /// factory type.
    /// </summary>
    /// <typeparam name="TGui">The type of the GUI pages that are shown by the wizard.</typeparam>
    [Serializable]
    public class WizardGuiFactoryDirectory<TGui>
    {
        #region Fields
        /// <summary>
        /// Open factories, keyed by the generic definition of the page type. Each list holds
        /// patterns, and their fixed arguments tell apart registrations of the same definition.
        /// </summary>
        private readonly Dictionary<Type, IList<OpenPageType>> untypedFactories
        =
        new Dictionary<Type, IList<OpenPageType>>();

        /// <summary>
        /// Closed factories, mapped from settings type to page type to factory type.
        /// </summary>
        private readonly Dictionary<Type, IDictionary<Type, Type>> typedFactories
        =
        new Dictionary<Type, IDictionary<Type, Type>>();
        #endregion
        #region Constructors
        /// <summary>
        /// Instantiates a <see cref="WizardGuiFactoryDirectory{TGui}"/>.
        /// </summary>
        public WizardGuiFactoryDirectory()
        {}
        /// <summary>
        /// Instantiates a <see cref="WizardGuiFactoryDirectory{TGui}"/> containing the
        /// factories referenced by another instance.
        /// </summary>
        /// <param name="copyFrom">
        /// The <see cref="WizardGuiFactoryDirectory{TGui}"/> from which to copy from.
        /// </param>
        /// <exception cref="ArgumentNullException"><paramref name="copyFrom"/> is null.</exception>
        public WizardGuiFactoryDirectory(WizardGuiFactoryDirectory<TGui> copyFrom)
        {
            if(copyFrom == null)
                throw new ArgumentNullException("copyFrom");

            // Both maps of the new instance start empty, so adding copyFrom's entries cannot
            // collide with existing keys.
            foreach(KeyValuePair<Type, IDictionary<Type, Type>> pair in copyFrom.typedFactories)
                typedFactories[pair.Key] = new Dictionary<Type, Type>(pair.Value);
            foreach(KeyValuePair<Type, IList<OpenPageType>> pair in copyFrom.untypedFactories)
                untypedFactories[pair.Key] = new List<OpenPageType>(pair.Value);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Instantiates and returns the GUI factory for the requested page.
        /// </summary>
        /// <typeparam name="TSettings">The type where all the settings are stored.</typeparam>
        /// <param name="page">The wizard page for which to return a factory.</param>
        /// <returns>The requested factory.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="page"/> is null.</exception>
        /// <exception cref="ArgumentException">
        /// This factory directory does not contain a matching GUI factory.
        /// </exception>
        public IWizardGuiFactory<TSettings, TGui> GetFactory<TSettings>(WizardPage<TSettings> page)
        where TSettings : class
        {
            if(page == null)
                throw new ArgumentNullException("page");

            // A page that is itself a factory for this TGui is returned as it is, without any
            // registration. Otherwise a new factory instance is created on every call through the
            // parameterless constructor that Add required.
            return (page as IWizardGuiFactory<TSettings, TGui>) ??
            (IWizardGuiFactory<TSettings, TGui>)
            Activator.CreateInstance(GetFactoryType<TSettings>(page));
        }
        /// <summary>
        /// Stores a GUI factory type.
        /// </summary>
        /// <overloads>Stores a GUI factory type.</overloads>
        /// <param name="pageType">
        /// A closed generic type of <see cref="WizardPage{TSettings}"/> or a type deriving
        /// from it, or a generic type with exactly one unspecified generic parameter that stands
        /// for the settings type.
        /// When all of <paramref name="pageType"/>'s generic type parameters are fixed types,
        /// the type with the specified settings type that has the longest inheritance tree
        /// will be used when attempting to find a GUI factory for a
        /// <see cref="WizardPage{TSettings}"/> instance.
        /// </param>
        /// <param name="factoryType">
        /// The factory type that provides pages that fit <paramref name="pageType"/>. It either
        /// has no unspecified generic parameters or exactly one that stands for the settings type.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="pageType"/> or <paramref name="factoryType"/> is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="factoryType"/> is abstract, not a class, or lacks a parameterless
        /// public constructor.
        ///
        /// <para>-or-</para>
        ///
        /// One of the following conditions holds:
        /// <list type="bullet">
        ///     <item>
        ///        <paramref name="pageType"/> does contain generic parameters, whereas
        ///        <paramref name="factoryType"/> does not.
        ///     </item>
        ///     <item>
        ///        <paramref name="factoryType"/> does contain generic parameters, whereas
        ///        <paramref name="pageType"/> does not.
        ///     </item>
        ///     <item>
        ///        Both contain generic parameters, but one of them does not have exactly one
        ///        generic parameter, <paramref name="pageType"/> already specifies a settings
        ///        type, or <paramref name="factoryType"/> implements an
        ///        <see cref="IWizardGuiFactory{TSettings,TGui}"/> for a fixed settings type.
        ///     </item>
        ///     <item>
        ///        The settings type used by <paramref name="pageType"/> (see
        ///        <see cref="WizardUtilities.GetPageSettingsType(Type)"/>) is missing or not one
        ///        of the types that <paramref name="factoryType"/> implements an
        ///        <see cref="IWizardGuiFactory{TSettings,TGui}"/> for in the case where
        ///        <paramref name="factoryType"/> does not contain generic parameters.
        ///     </item>
        /// </list>
        /// </exception>
        public void Add(Type pageType, Type factoryType)
        {
            if(pageType == null)
                throw new ArgumentNullException("pageType");
            if(factoryType == null)
                throw new ArgumentNullException("factoryType");
            // An empty Type array asks for the public parameterless constructor, which GetFactory
            // later calls through Activator.CreateInstance.
            if(factoryType.GetConstructor(new Type[] {}) == null)
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
                    "{0} does not have a parameterless public constructor.",
                    factoryType.FullName
                ));
            if(factoryType.IsAbstract)
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
                    "{0} is abstract.",
                    factoryType.FullName
                ));
            if(factoryType.IsClass == false)
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
                    "{0} is not a class.",
                    factoryType.FullName
                ));
            // An open factory is closed at lookup time, using the settings type of the page being
            // looked up.
            if(factoryType.ContainsGenericParameters)
            {
                if(pageType.ContainsGenericParameters == false)
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
                        "{0} requires generic arguments, but {1} does not.",
                        factoryType.FullName,
                        pageType.FullName
                    ));

                // Both types must leave exactly one parameter open, and GetFactoryType later fills
                // it with TSettings. For example, Page<> with Factory<> qualifies, but a page type
                // that already fixes its settings type does not.
                if(factoryType.GetGenericArguments().Count(type => type.IsGenericParameter) != 1
                || pageType.GetGenericArguments().Count(type => type.IsGenericParameter) != 1
                || pageType.GetPageSettingsType() != null
                || factoryType.GetPageGuiFactorySettingsTypes<TGui>().Length != 0)
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
                        "{0} or {1} require generic arguments, but these do not specify the settings type.",
                        factoryType.FullName,
                        pageType.FullName
                    ));

                /* Store the open factory type by the generic page type definition…*/
                Type genericPageDefinition = pageType.GetGenericTypeDefinition();
                IList<OpenPageType> factories;
                // The first registration for a generic definition creates its list.
                if(untypedFactories.TryGetValue(genericPageDefinition, out factories) == false)
                {
                    factories = new List<OpenPageType>();
                    untypedFactories[genericPageDefinition] = factories;
                }
                // A pattern that matches an existing entry replaces that entry in place.
                // Registering the same page pattern again therefore swaps its factory instead of
                // adding a second entry.
                for(Int32 i = 0; i < factories.Count; i++)
                {
                    OpenPageType pagePattern = factories[i];
                    if(pagePattern.IsPageType(pageType))
                    {
                        factories[i] = new OpenPageType(pageType, factoryType);
                        return;
                    }
                }
                // A new pattern is appended. Lookup takes the first matching pattern in list
                // order.
                factories.Add(new OpenPageType(pageType, factoryType));
            }
            else
            {
                // A closed factory cannot serve an open page type.
                if(pageType.ContainsGenericParameters)
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
                        "{0} requires generic arguments, but {1} does not.",
                        pageType.FullName,
                        factoryType.FullName
                    ));

                /* Store the factory type typedef and type…*/
                Type settingsType = pageType.GetPageSettingsType();
                // A null settings type means pageType does not derive from WizardPage<TSettings>.
                if(settingsType != null)
                {
                    // The factory must list the page's settings type among those it serves, or the
                    // registration is rejected.
                    Boolean exists = factoryType.GetPageGuiFactorySettingsTypes<TGui>()
                    .Contains(settingsType);
                    if(exists)
                    {
                        IDictionary<Type, Type> factories;
                        if(typedFactories.TryGetValue(settingsType, out factories) == false)
                        {
                            factories = new Dictionary<Type, Type>();
                            typedFactories[settingsType] = factories;
                        }
                        // This overwrites any earlier factory for the same settings type and page
                        // type.
                        factories[pageType] = factoryType;
                    }
                    else
                        throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
                            "{0} expects settings of type {1}, but {2} does not.",
                            pageType.FullName,
                            settingsType.FullName,
                            factoryType.FullName
                        ));
                }
                else
                    throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
                        "{0} does not originate from WizardPage<TSettings>.",
                        pageType.FullName
                    ));
            }
        }
        /// <summary>
        /// Retrieves the factory type matching the specified page.
        /// </summary>
        /// <typeparam name="TSettings">The type where all the settings are stored.</typeparam>
        /// <param name="page">The wizard page for which to return a factory.</param>
        /// <returns>The requested factory type.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="page"/> is null.</exception>
        /// <exception cref="ArgumentException">
        /// This factory directory does not contain a matching GUI factory.
        /// </exception>
        private Type GetFactoryType<TSettings>(WizardPage<TSettings> page)
        where TSettings : class
        {
            if(page == null)
                throw new ArgumentNullException("page");

            // The runtime type of the page is used, not the static type of the argument.
            Type pageType = page.GetType();

            /* Try to find a match that suits one factory by type…*/
            IDictionary<Type, Type> factories;
            // Closed registrations are tried first, so they win over open patterns.
            if(typedFactories.TryGetValue(typeof(TSettings), out factories))
            {
                // The walk goes from the page's own type up the base chain, so the most derived
                // registered type wins. For example, with C : B : WizardPage<S> and both B and
                // WizardPage<S> registered, B's factory is returned.
                for(Type checkedType = pageType; checkedType != null; checkedType = checkedType.BaseType)
                {
                    Type result;
                    if(factories.TryGetValue(checkedType, out result))
                        return result;
                }
            }

            /* Try to find a match that suits a factory by generic type definition…*/
            IList<OpenPageType> patterns;
            // Only a generic page type can match an open pattern. A non-generic subclass of a
            // registered generic page is not found here.
            if(pageType.IsGenericType
            && untypedFactories.TryGetValue(pageType.GetGenericTypeDefinition(), out patterns))
            {
                foreach(OpenPageType pattern in patterns)
                {
                    if(pattern.IsPageType(pageType))
                    {
                        // Every open parameter of the factory is replaced with TSettings, and Add
                        // allowed exactly one. For example, Factory<> looked up with TSettings = S
                        // becomes Factory<S>.
                        Type[] args = pattern.FactoryType.GetGenericArguments().CloneTyped();

                        for(Int32 i = 0; i < args.Length; i++)
                        {
                            if(args[i].IsGenericParameter)
                                args[i] = typeof(TSettings);
                        }

                        // The first matching pattern in registration order wins.
                        return pattern.FactoryType.MakeGenericType(args);
                    }
                }
            }

            // This is reached when neither the closed map nor any open pattern matches.
            throw new ArgumentException(String.Format(CultureInfo.InvariantCulture,
                "There is no GUI factory registered for the wizard page type {0}.",
                page.GetType().FullName
            ));
        }
        #endregion
        #region Nested Types
        /// <summary>
        /// A page pattern whose open generic parameters act as wildcards, paired with the factory
        /// that serves it.
        /// </summary>
        [Serializable]
        private class OpenPageType
        {
            private readonly Type pageType;
            private readonly Type factoryType;

            public OpenPageType(Type pageType, Type factoryType)
            {
                if(pageType == null)
                    throw new ArgumentNullException("pageType");
                if(factoryType == null)
                    throw new ArgumentNullException("factoryType");
                this.pageType    = pageType   ;
                this.factoryType = factoryType;
            }

            public Type PageType
                {get {return pageType;}}
            public Type FactoryType
                {get {return factoryType;}}

            /// <exception cref="ArgumentNullException"><paramref name="type"/> is null.</exception>
            public Boolean IsPageType(Type type)
            {
                // Type matches when both have the same number of generic arguments and every fixed
                // argument of the pattern equals the argument at the same position. Open
                // parameters match anything, so pattern P<T> matches P<S>.
                if(type == null)
                    throw new ArgumentNullException("type");

                Type[]
                    defs1 = pageType.GetGenericArguments(),
                    defs2 = type    .GetGenericArguments();

                // Types with different numbers of arguments never match. Two non-generic types
                // both give empty arrays and do match.
                if(defs1.Length == defs2.Length)
                {
                    for(Int32 i = 0; i < defs1.Length; i++)
                    {
                        if(defs1[i].IsGenericParameter == false)
                        {
                            if(defs1[i] != defs2[i])
                                return false;
                        }
                    }
                    return true;
                }
                else
                    return false;
            }
        }
        #endregion
        #region DebugUtilities
        /// <summary>
        /// A listing of both maps. Outer lines get indentationDepth spaces and inner lines twice
        /// that, so a depth of 2 indents inner lines by 4.
        /// </summary>
        internal String GetStoredTypesString(Int32 indentationDepth)
        {
            String indentation = new StringBuilder().Append(' ', indentationDepth).ToString();
            StringBuilder builder = new StringBuilder();

            builder.AppendLine(String.Format(CultureInfo.InvariantCulture,
                "Typed {0}:", typedFactories.Count
            ));
            foreach(KeyValuePair<Type, IDictionary<Type, Type>> outerPair in typedFactories)
            {
                builder.AppendLine(indentation
                + outerPair.Key.GetFullGenericTypeName()
                + "(" + outerPair.Value.Count.ToString(CultureInfo.InvariantCulture) + ")");
                foreach(KeyValuePair<Type, Type> innerPair in outerPair.Value)
                {
                    builder.AppendLine(indentation + indentation + innerPair.Key.GetFullGenericTypeName()
                    + " => " + innerPair.Value.GetFullGenericTypeName());
                }
            }

            builder.AppendLine(String.Format(CultureInfo.InvariantCulture,
                "Untyped {0}:", untypedFactories.Count
            ));
            foreach(KeyValuePair<Type, IList<OpenPageType>> outerPair in untypedFactories)
            {
                builder.AppendLine(indentation
                + outerPair.Key.GetFullGenericTypeName()
                + "(" + outerPair.Value.Count.ToString(CultureInfo.InvariantCulture) + ")");
                for(Int32 i = 0; i < outerPair.Value.Count; i++)
                {
                    OpenPageType pagePattern = outerPair.Value[i];
                    builder.AppendLine(indentation + indentation
                    + i.ToString(CultureInfo.InvariantCulture) + ": "
                    + pagePattern.PageType.GetFullGenericTypeName()
                    + " => " + pagePattern.FactoryType.GetFullGenericTypeName());
                }
            }

            return builder.ToString();
        }
        #endregion
    }
}
