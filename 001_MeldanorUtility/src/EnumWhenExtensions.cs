/*
 * Starts a chain of conditional cases on an enum value, for writing expression-style branching
 * over enum values. Each extension method wraps the value in a new WhenEnumValue<TIn, TResult> and
 * forwards its own arguments, unchanged, to that object's matching When overload. The chain then
 * continues on the returned object. There are twelve overloads: each of four ways of stating the
 * case is paired with each of three ways of supplying the result.
 */
using System;

namespace Meldanor.Utility
{
    /// <summary>
    /// The where TIn : struct, Enum constraint limits every overload to non-nullable enum types, so
    /// these methods do not appear on ordinary structs or on nullable enums.
    /// </summary>
    public static class EnumWhenExtensions
    {
        /// <summary>
        /// This overload and the next two take a plain bool condition that does not look at the
        /// value.
        /// </summary>
        public static WhenEnumValue<TIn, TResult> When<TIn, TResult>(
                this TIn value,
                bool condition,
                TResult result)
            where TIn : struct, Enum =>
                new WhenEnumValue<TIn, TResult>(value).When(condition, result);

        /// <summary>
        /// The result comes from a parameterless Func&lt;TResult&gt; rather than a ready value.
        /// </summary>
        public static WhenEnumValue<TIn, TResult> When<TIn, TResult>(
                this TIn value,
                bool condition,
                Func<TResult> getResult)
            where TIn : struct, Enum =>
                new WhenEnumValue<TIn, TResult>(value).When(condition, getResult);

        /// <summary>
        /// The result comes from a Func&lt;TIn, TResult&gt; that receives the wrapped enum value.
        /// </summary>
        public static WhenEnumValue<TIn, TResult> When<TIn, TResult>(
                this TIn value,
                bool condition,
                Func<TIn, TResult> getCaseResult)
            where TIn : struct, Enum =>
                new WhenEnumValue<TIn, TResult>(value).When(condition, getCaseResult);


        /// <summary>
        /// This group of three compares the value against a single enum case.
        /// </summary>
        public static WhenEnumValue<TIn, TResult> When<TIn, TResult>(
                this TIn value,
                TIn caseValue,
                TResult result)
            where TIn : struct, Enum =>
                new WhenEnumValue<TIn, TResult>(value).When(caseValue, result);

        public static WhenEnumValue<TIn, TResult> When<TIn, TResult>(
                this TIn value,
                TIn caseValue,
                Func<TResult> getResult)
            where TIn : struct, Enum =>
                new WhenEnumValue<TIn, TResult>(value).When(caseValue, getResult);

        public static WhenEnumValue<TIn, TResult> When<TIn, TResult>(
                this TIn value,
                TIn caseValue,
                Func<TIn, TResult> getCaseResult)
            where TIn : struct, Enum =>
                new WhenEnumValue<TIn, TResult>(value).When(caseValue, getCaseResult);


        /// <summary>
        /// This group of three gets the case to compare against from a Func&lt;TIn&gt;.
        /// </summary>
        public static WhenEnumValue<TIn, TResult> When<TIn, TResult>(
                this TIn value,
                Func<TIn> getCaseWhen,
                TResult result)
            where TIn : struct, Enum =>
                new WhenEnumValue<TIn, TResult>(value).When(getCaseWhen, result);

        public static WhenEnumValue<TIn, TResult> When<TIn, TResult>(
                this TIn value,
                Func<TIn> getCaseWhen,
                Func<TResult> getResult)
            where TIn : struct, Enum =>
                new WhenEnumValue<TIn, TResult>(value).When(getCaseWhen, getResult);

        public static WhenEnumValue<TIn, TResult> When<TIn, TResult>(
                this TIn value,
                Func<TIn> getCaseWhen,
                Func<TIn, TResult> getCaseResult)
            where TIn : struct, Enum =>
                new WhenEnumValue<TIn, TResult>(value).When(getCaseWhen, getCaseResult);


        /// <summary>
        /// This group of three decides the case with a predicate over the wrapped value.
        /// </summary>
        public static WhenEnumValue<TIn, TResult> When<TIn, TResult>(
                this TIn value,
                Func<TIn, bool> getCondition,
                TResult result)
            where TIn : struct, Enum =>
                new WhenEnumValue<TIn, TResult>(value).When(getCondition, result);

        public static WhenEnumValue<TIn, TResult> When<TIn, TResult>(
                this TIn value,
                Func<TIn, bool> getCondition,
                Func<TResult> getResult)
            where TIn : struct, Enum =>
                new WhenEnumValue<TIn, TResult>(value).When(getCondition, getResult);

        public static WhenEnumValue<TIn, TResult> When<TIn, TResult>(
                this TIn value,
                Func<TIn, bool> getCondition,
                Func<TIn, TResult> getCaseResult)
            where TIn : struct, Enum =>
                new WhenEnumValue<TIn, TResult>(value).When(getCondition, getCaseResult);

    }
}
