/*
 * Holds one leaderboard page as a fixed array of entries, read by index, count or foreach. Pages
 * are made only through Create, which numbers ranks from offset + 1 in the order the records
 * arrive.
 */
using System.Collections;
using System.Collections.Generic;

namespace Leaderboard {
    /// <summary>
    /// Represents a page in the leaderboard.
    /// </summary>
    /// <typeparam name="T">Entry of the leaderboard.</typeparam>
    public class Page<T> : IEnumerable<T> 
        where T : Entry, new() 
    {
        private readonly T[] entries;

        private Page(T[] entries) {
            this.entries = entries;
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public T this[int key] {
            get { return entries[key]; }
        }

        public int count {
            get { return entries.Length; }
        }

        public IEnumerator<T> GetEnumerator() {
            return ((IEnumerable<T>)entries).GetEnumerator();
        }

        public static Page<U> Create<U>(int offset, ArrayList data) 
            where U : Entry, new()
        {
            List<U> entryList = new List<U>();
            int index = 0;
            foreach (object record in data) {
                // Example: offset 10 gives ranks 11, 12 and so on; a record that is not a
                // Hashtable throws, and no page is returned.
                entryList.Add(Entry.Create<U>(offset + (index++) + 1, (Hashtable)record));
            }
            return new Page<U>(entryList.ToArray());
        }
    }
}
