/*
 * Supplies a stateless enumerator over nothing: MoveNext always returns false, both Current
 * properties give default(T), and Reset and Dispose do nothing, so every copy behaves identically.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Meldanor.Utility {
    public readonly struct EmptyEnumerator<T> : IEnumerator<T> {
        public T Current {
            get {
                return default(T);
            }
        }

        public Boolean MoveNext() {
            return false;
        }

        public void Reset() {
        }

        Object IEnumerator.Current {
            get {
                return Current;
            }
        }

        public void Dispose() {
        }
    }
}
