// Replacement for the UnityScript runtime (UnityScript.Lang), of which no package is served: the Array of
// decompiled UnityScript and the services its for-in loops call.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    /// <summary>UnityScript's growable list of any objects.</summary>
    public class Array : IEnumerable
    {
        private readonly List<object> items = new List<object>();

        public Array()
        {
        }

        public Array(object[] items)
        {
            this.items.AddRange(items);
        }

        public int length => items.Count;

        public void Add(object value)
        {
            items.Add(value);
        }

        public IEnumerator GetEnumerator()
        {
            return new Enumerator(items);
        }

        internal sealed class Enumerator : IEnumerator
        {
            private readonly List<object> items;

            private int index = -1;

            internal Enumerator(List<object> items)
            {
                this.items = items;
            }

            public object Current { get => items[index]; set => items[index] = value; }

            public bool MoveNext()
            {
                return ++index < items.Count;
            }

            public void Reset()
            {
                index = -1;
            }
        }
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object collection)
        {
            return ((IEnumerable)collection).GetEnumerator();
        }

        /// <summary>Writes the loop variable's value back at the enumerator's current place.</summary>
        public static void Update(IEnumerator enumerator, object value)
        {
            if (enumerator is Array.Enumerator current)
            {
                current.Current = value;
            }
        }
    }
}
