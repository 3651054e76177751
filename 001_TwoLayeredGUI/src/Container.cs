using System;

namespace TwoLayeredGUI
{
    /// <summary>
    /// Holds a value that a derived class sets, typically in its constructor, so that a generic
    /// class created by reflection can hand on its result.
    /// </summary>
    public class Container<T>
    {
        public T Value { get; protected set; }
    }
}
