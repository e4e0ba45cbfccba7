// Stand-in for the EnhancedScroller asset's SmallList<T> (EnhancedUI): a growable list with Count, an indexer and Add.
using System.Collections.Generic;

namespace EnhancedUI {
    public class SmallList<T> {
        private readonly List<T> items = new List<T>();
        public int Count { get { return items.Count; } }
        public T this[int index] { get { return items[index]; } }
        public void Add(T item) { items.Add(item); }
    }
}
