/*
 * Event arguments that carry a single typed item to handlers.
 */
using System;

namespace Shared.Core
{
    public class GenericEventArgs<T> : EventArgs
    {
        public T Item { get; set; }

        public GenericEventArgs(T item)
        {
            Item = item;
        }
    }
}
