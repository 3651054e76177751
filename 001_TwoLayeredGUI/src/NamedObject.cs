/*
 * Pairs a fixed value with an optional display name and raises PropertyChanging and
 * PropertyChanged when the name changes. With no name set, Name falls back to the value's
 * ToString(), or to an empty string for a null value. ToString returns Name.
 */
using System;
using System.ComponentModel;

namespace TwoLayeredGUI
{
    [Serializable]
    public class NamedObject<T> : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private readonly T obj;
        private string name;

        public NamedObject(T obj)
            : this(obj, null)
        {
        }

        public NamedObject(T obj, string name)
        {
            this.obj = obj;
            this.name = name;
        }

        public T Object
        {
            get { return this.obj; }
        }

        public string Name
        {
            get
            {
                // For example, with obj 42 and no name, Name is "42"; after Name = "Answer" it is
                // "Answer", and setting null goes back to "42".
                if (this.name != null)
                {
                    return this.name;
                }
                if (this.obj == null)
                {
                    return "";
                }
                return this.obj.ToString() ?? "";
            }
            set
            {
                // Compares the stored name, not the displayed one, so setting "42" over the
                // fallback "42" still raises both events.
                if (this.name != value)
                {
                    OnPropertyChanging(new PropertyChangingEventArgs("Name"));
                    this.name = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Name"));
                }
            }
        }

        protected virtual void OnPropertyChanging(PropertyChangingEventArgs e)
        {
            // Both raisers reject a null argument and do nothing when there are no subscribers.
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            if (this.PropertyChanging != null)
            {
                this.PropertyChanging(this, e);
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public override string ToString()
        {
            return Name;
        }
    }
}
