/*
 * Cursor over an array that cannot be changed: Next writes the value at the current index and
 * returns a new setter one slot further on, so writes are chained and the setter itself never
 * changes.
 */
using System;

namespace Meldanor.Utility
{
    public readonly struct ArraySetter<T>
    {
        private readonly T[] arr;
        private readonly int index;

        public ArraySetter(T[] arr, int index)
        {
            this.arr = arr ?? throw new ArgumentNullException(nameof(arr));
            this.index = index;
        }

        public int Index => index;

        [return:ReturnsNew]
        public ArraySetter<T> Next(T value)
        {
            arr[index] = value;
            return new ArraySetter<T>(arr, index + 1);
        }
    }
}
