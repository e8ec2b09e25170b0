using System;
using System.Collections;
using System.Collections.Generic;

namespace Meldanor.Utility {
    /// <summary>Represents an optional value of type T. An absent value is represented by 
    /// the default <see cref="Some{T}"/> value instance. This is intended to work with the C# <c>foreach</c> statement to 
    /// enumerate a <see cref="Some{T}"/> as if it were actually a collection or <see cref="IEnumerable{T}"/>.</summary>
    public readonly struct Some<T> : IEnumerable<T>, IReadOnlyCollection<T>, IReadOnlyList<T>, IMaybeHas<T> {
        private readonly Boolean hasValue;
        private readonly T value;
        public static implicit operator T(Some<T> some) {
            return some.value;
        }
        public static implicit operator Func<T>(Some<T> some) {
            return () => some.value;
        }
        public static implicit operator Some<T>(T value) {
            return new Some<T>(value);
        }
        public static implicit operator Some<T>(Func<T> func) {
            return func != null ? new Some<T>(func()) : default;
        }
        public static implicit operator Some<T>(Lazy<T> lazy) {
            return lazy != null ? new Some<T>(lazy.Value) : default;
        }
        public Some(T value) {
            hasValue = true;
            this.value = value;
        }
        public T this[int index] {
            get {
                //paramName matches Span and seems appropriate here
                if (index == 0) {
                    if (hasValue) {
                        return value;
                    } else {
                        throw new ArgumentException("List indexer out of range.", "index");
                    }
                } else {
                    throw new ArgumentException("List indexer out of range.", "index");
                }
            }
        }

        public Int32 Count {
            get {
                return hasValue ? 1 : 0;
            }
        }

        public IEnumerator<T> GetEnumerator() {
            return hasValue ? new SingleEnumerator<T>(value) : (IEnumerator<T>)default(EmptyEnumerator<T>);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }

        public bool TryGetValue(out T value) {
            value = this.value;
            return hasValue;
        }
    }
}
