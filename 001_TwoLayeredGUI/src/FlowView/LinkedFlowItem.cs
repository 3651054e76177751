namespace TwoLayeredGUI.FlowView
{
    using System;

    /// <summary>Represents a flow item that is just a carrier for some specific linked (probably
    /// more complex) object.</summary>
    /// <typeparam name="T">The linked object type.</typeparam>
    public class LinkedFlowItem<T> : IFlowItem
    {
        private readonly T linkedObject;

        /// <summary>Initializes a new instance of the <see cref="LinkedFlowItem{T}"/> class.
        /// </summary>
        /// <param name="linkedObject">The linked object. This can not be null.</param>
        /// <exception cref="ArgumentNullException"><paramref name="linkedObject"/> is
        /// null.</exception>
        public LinkedFlowItem(T linkedObject)
        {
            // With a value type for T this check never fires; only null references and empty
            // nullables are rejected.
            if (linkedObject == null)
            {
                throw new ArgumentNullException("linkedObject");
            }
            this.linkedObject = linkedObject;
        }

        /// <summary>Gets the linked object.</summary>
        public T LinkedObject
        {
            get { return this.linkedObject; }
        }

        /// <summary>Gets a value indicating whether a line feed must be forced before this item.
        /// </summary>
        /// <value>This property always returns false. Override the property to change its
        /// behavior.</value>
        public virtual bool ForceLineBreakBefore
        {
            get { return false; }
        }

        /// <summary>Gets a value indicating whether a line feed must be forced after this item.
        /// </summary>
        /// <value>This property always returns false. Override the property to change its
        /// behavior.</value>
        public virtual bool ForceLineBreakAfter
        {
            get { return false; }
        }

        /// <summary>Gets the number of parts this item contain.</summary>
        /// <value>This property always returns one. Override the property to change its behavior.
        /// </value>
        public virtual int PartCount
        {
            // A single part means MakeLines never splits this item across lines. An override that
            // returns more allows splitting between parts.
            get { return 1; }
        }
    }
}
