using System;
using System.ComponentModel;

namespace SOLTALIX.Database
{
    /// <summary>
    /// Represents base class for the another entities.
    /// </summary>
    public abstract class Entity : INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the key of the record; a new entity starts with the empty Guid unless the caller
        /// sets it.
        /// </summary>
        private Guid id;

        protected Entity()
        {
        }

        /// <summary>
        /// Occurs when one of properties changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets id of entity.
        /// </summary>
        [EntityField]
        public Guid Id
        {
            get { return id; }
            set
            {
                // The event fires only on a real change, so setting the same id twice raises it
                // once.
                if (id != value)
                {
                    id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
    }
}
