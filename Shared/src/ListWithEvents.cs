using System;
using System.Collections;
using System.Collections.Generic;
using Shared.Core;

namespace Shared
{
    /// <summary>
    /// A list that raises OnListChanged with the item on every Add and Remove. XmlSerializer
    /// writes it as a sequence and reads it back through Add.
    /// </summary>
    public class ListWithEvents<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();

        public event EventHandler<GenericEventArgs<T>> OnListChanged;

        public void Add(T item)
        {
            items.Add(item);
            RaiseListChanged(item);
        }

        /// <summary>
        /// An item that is not in the list changes nothing and raises no event.
        /// </summary>
        public bool Remove(T item)
        {
            bool removed = items.Remove(item);
            if (removed)
                RaiseListChanged(item);
            return removed;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void RaiseListChanged(T item)
        {
            if (OnListChanged != null)
                OnListChanged(this, new GenericEventArgs<T>(item));
        }
    }
}
