using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TwoLayeredGUI.ValueInput;

namespace TwoLayeredGUI
{
    /// <summary>
    /// Small helpers for collections, cloning and change notifications that the whole library uses.
    /// </summary>
    public static class CommonUtilities
    {
        /// <summary>
        /// Tells whether a change notification concerns the named property. A null or empty
        /// property name stands for all properties.
        /// </summary>
        public static bool IncludesProperty(this PropertyChangedEventArgs e, string propertyName)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            return string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == propertyName;
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            if (items == null)
                throw new ArgumentNullException("items");
            foreach (T item in items.ToArray())
                collection.Add(item);
        }

        public static void AddRange<T>(this ICollection<T> collection, T firstItem, params T[] moreItems)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            if (moreItems == null)
                throw new ArgumentNullException("moreItems");
            collection.Add(firstItem);
            AddRange(collection, moreItems);
        }

        /// <summary>
        /// Clones an object and returns the copy with the type of the original.
        /// </summary>
        public static T CloneTyped<T>(this T obj) where T : ICloneable
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            return (T)obj.Clone();
        }

        /// <summary>
        /// Disposes the object if it is disposable.
        /// </summary>
        public static void DisposeIfRequired(this object obj)
        {
            var disposable = obj as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        public static bool IsEmpty<T>(this IEnumerable<T> items)
        {
            if (items == null)
                throw new ArgumentNullException("items");
            return !items.Any();
        }

        public static bool IsValidIndex<T>(this ICollection<T> collection, int index)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            return index >= 0 && index < collection.Count;
        }

        /// <summary>
        /// Wraps an array into a read-only accessor.
        /// </summary>
        public static ImmutableArrayAccessor<T> ToArrayAccessor<T>(this T[] array)
        {
            return new ImmutableArrayAccessor<T>(array);
        }

        /// <summary>
        /// Validates the value of every descriptor against the current values of all of them, so
        /// that rules across values such as uniqueness see the others. A control without a value,
        /// such as a selector with nothing selected, has nothing to validate.
        /// </summary>
        public static void ValidateAll<TControl>(this InputControlDescriptor<TControl>[] descriptors) where TControl : class
        {
            if (descriptors == null)
                throw new ArgumentNullException("descriptors");
            var snapshot = descriptors.Select(descriptor => descriptor.Link.Value).ToArray().ToArrayAccessor();
            for (int i = 0; i < descriptors.Length; i++)
            {
                if (snapshot[i] != null)
                    descriptors[i].Validate(i, snapshot);
            }
        }
    }
}
