/*
 * Small equality helpers built on EqualityComparer<T>.Default, plus a guard that throws when an
 * ICanBeDefault struct reports IsDefault and otherwise passes a value through.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
    public static class EqualityMethods
    {
        public static bool DefaultEquals<T>(T x, T y) => EqualityComparer<T>.Default.Equals(x, y);

        public static bool IsDefaultValue<T>([AllowNull] T value) => EqualityComparer<T>.Default.Equals(value, default!);

        /// <summary>
        /// Throws InvalidOperationException naming the struct type when self.IsDefault is true;
        /// otherwise returns value unchanged, so it can wrap a property's result.
        /// </summary>
        public static TReturn EnsureThisIsNotDefault<TSelf, TReturn>(in TSelf self, in TReturn value)
            where TSelf : struct, ICanBeDefault
        {
            if (self.IsDefault)
            {
                string typeName = typeof(TSelf).FullName;
                throw new InvalidOperationException("This " + typeName + " struct is default.");
            }

            return value;
        }

        public static TReturn EnsureThisIsNotDefault<TSelf, TReturn>(this TSelf self, TReturn value)
            where TSelf : struct, ICanBeDefault
            => EnsureThisIsNotDefault(in self, in value);
    }
}
