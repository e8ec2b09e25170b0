/*
 * Enumerates exactly one value: the first MoveNext returns true and later calls return false until
 * Reset, while Current returns the stored value at any position, even before MoveNext.
 */
using System.Collections;

namespace Meldanor.Utility {
    public sealed class SingleEnumerator<T> : System.Collections.Generic.IEnumerator<T> {
        private bool isRead = false;
        public SingleEnumerator(T value) {
            this.Current = value;
        }
        public T Current { get; }
        public bool MoveNext() {
            if (isRead) {
                return false;
            } else {
                isRead = true;
                return true;
            }
        }
        public void Reset() {
            isRead = false;
        }
        object IEnumerator.Current => this.Current;
        public void Dispose() {
        }
    }
}
