using System;
using System.Collections.Generic;

namespace Meldanor.Utility
{
    /// <summary>A date or date-time value; GenericTypeInfoCache finds it by the name "Meldanor.Utility.ITemporal".</summary>
    public interface ITemporal
    {
        /// <summary>The underlying <see cref="DateTime"/>, or the first day at midnight for a week, month or quarter.</summary>
        DateTime AsDateTime { get; }
    }

    /// <summary>A half-open range, from <see cref="Lower"/> up to but not including <see cref="UpperExcl"/>.</summary>
    public interface IRange<T>
    {
        T Lower { get; }

        T UpperExcl { get; }
    }

    /// <summary>A range of discrete values that can be counted, indexed and enumerated.</summary>
    public interface IIntegralRange<T> : IRange<T>, IReadOnlyList<T>, IEquatable<IIntegralRange<T>>
    {
    }

    /// <summary>Marks a private constructor apart from the public ones.</summary>
    internal enum PrivateCtor
    {
        Instance
    }
}
