using System;
using System.Reflection;

namespace TwoLayeredGUI.Gtk
{
    /// <summary>
    /// Contains information that identifies an assembly, the library. Cannot be inherited.
    /// </summary>
    public static class VersionInformation
    {
        /// <summary>
        /// Every property reads from the assembly that declares this class, not from the calling or
        /// entry assembly.
        /// </summary>
        private static readonly Assembly library = typeof(VersionInformation).Assembly;

        /// <summary>
        /// Gets the version string of the current assembly.
        /// </summary>
        public static string AssemblyVersion
        {
            get
            {
                // Returns the version part of the assembly name, so it reflects the assembly
                // version rather than any file or informational version attribute.
                return library.GetName().Version.ToString();
            }
        }

        /// <summary>
        /// Gets the company name as a string defined by the attribute System.Reflection.AssemblyCompanyAttribute
        /// in the assembly.
        /// </summary>
        public static string Company
        {
            get
            {
                // A missing attribute yields null rather than an exception, so callers must handle
                // null for each of these properties.
                var attr = ReflectionUtilities.GetFirstAttribute<AssemblyCompanyAttribute>(library);
                return attr != null ? attr.Company : null;
            }
        }

        /// <summary>
        /// Gets the copyright notice as a string defined by the attribute
        /// System.Reflection.AssemblyCopyrightAttribute in the assembly.
        /// </summary>
        public static string Copyright
        {
            get
            {
                var attr = ReflectionUtilities.GetFirstAttribute<AssemblyCopyrightAttribute>(library);
                return attr != null ? attr.Copyright : null;
            }
        }

        /// <summary>
        /// Gets the description of the assembly as a string defined by the attribute
        /// System.Reflection.AssemblyDescriptionAttribute in the assembly.
        /// </summary>
        public static string Description
        {
            get
            {
                var attr = ReflectionUtilities.GetFirstAttribute<AssemblyDescriptionAttribute>(library);
                return attr != null ? attr.Description : null;
            }
        }

        /// <summary>
        /// Gets the product name of the assembly as a string defined by the attribute
        /// System.Reflection.AssemblyProductAttribute in the assembly.
        /// </summary>
        public static string Product
        {
            get
            {
                var attr = ReflectionUtilities.GetFirstAttribute<AssemblyProductAttribute>(library);
                return attr != null ? attr.Product : null;
            }
        }

        /// <summary>
        /// Gets the title of the assembly as a string defined by the attribute
        /// System.Reflection.AssemblyTitleAttribute in the assembly.
        /// </summary>
        public static string Title
        {
            get
            {
                var attr = ReflectionUtilities.GetFirstAttribute<AssemblyTitleAttribute>(library);
                return attr != null ? attr.Title : null;
            }
        }
    }
}
