/*
 * A linked list used as a bounded queue: Enqueue drops the oldest item once Count reaches
 * capacity, so at most capacity items remain.
 */
using System.Collections.Generic;

namespace Zalrevel.ZalsaNex.XamarinQcpr.Components.Common.Utils
{
    public class Buffer<T> : LinkedList<T>
    {
        private int _capacity;
        public Buffer(int capacity)
        {
            _capacity = capacity;
        }
        public void Enqueue(T item)
        {
            if (Count == _capacity) RemoveFirst();
            AddLast(item);
        }

        public T Dequeue()
        {
            var t = First.Value;
            RemoveFirst();
            return t;
        }
    }
}
