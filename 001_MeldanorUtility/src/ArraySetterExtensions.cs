/*
 * Starts a chained fill of an array. Each of the first five Set overloads writes its values at
 * index 0 onward and returns an ArraySetter positioned just after them, so more values can follow
 * with Next.
 */
using System;
using System.Runtime.CompilerServices;

namespace Meldanor.Utility
{
    public static class ArraySetterExtensions
    {
        public static ArraySetter<T> Set<T>(this T[] arr, T value0)
        {
            if (arr == null) throw new ArgumentNullException(nameof(arr));

            arr[0] = value0;
            return new ArraySetter<T>(arr, 1);
        }

        public static ArraySetter<T> Set<T>(this T[] arr, T value0, T value1)
        {
            if (arr == null) throw new ArgumentNullException(nameof(arr));

            // Writes go straight into the given array. If the array is shorter than the number of
            // values, the write past the end throws IndexOutOfRangeException after the earlier
            // slots have already been set. Example: arr.Set(a, b).Next(c) fills indexes 0, 1 and
            // 2.
            arr[0] = value0;
            arr[1] = value1;
            return new ArraySetter<T>(arr, 2);
        }

        public static ArraySetter<T> Set<T>(this T[] arr, T value0, T value1, T value2)
        {
            if (arr == null) throw new ArgumentNullException(nameof(arr));

            arr[0] = value0;
            arr[1] = value1;
            arr[2] = value2;
            return new ArraySetter<T>(arr, 3);
        }

        public static ArraySetter<T> Set<T>(this T[] arr, T value0, T value1, T value2, T value3)
        {
            if (arr == null) throw new ArgumentNullException(nameof(arr));

            arr[0] = value0;
            arr[1] = value1;
            arr[2] = value2;
            arr[3] = value3;
            return new ArraySetter<T>(arr, 4);
        }

        public static ArraySetter<T> Set<T>(this T[] arr, T value0, T value1, T value2, T value3, T value4)
        {
            if (arr == null) throw new ArgumentNullException(nameof(arr));

            arr[0] = value0;
            arr[1] = value1;
            arr[2] = value2;
            arr[3] = value3;
            arr[4] = value4;
            return new ArraySetter<T>(arr, 5);
        }

        public static void Set<TTuple>(this object[] arr, TTuple tuple) where TTuple : ITuple
        {
            if (arr == null) throw new ArgumentNullException(nameof(arr));
            if (tuple == null) throw new ArgumentNullException(nameof(tuple));

            // Copies each tuple element, by its ITuple index, into the matching slot of the object
            // array from index 0 on; this overload returns nothing, so it cannot be chained.
            for (int i = 0; i < tuple.Length; i++)
            {
                arr[i] = tuple[i];
            }
        }
    }
}
