using System;
using System.Linq;
using System.Reflection;

namespace TwoLayeredGUI
{
    /// <summary>
    /// Reads attributes through reflection.
    /// </summary>
    public static class ReflectionUtilities
    {
        /// <summary>
        /// Returns the first attribute of the given type, or null when there is none.
        /// </summary>
        public static T GetFirstAttribute<T>(ICustomAttributeProvider provider) where T : Attribute
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            return provider.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault();
        }
    }
}
