/*
 * A switch-like expression over an enum value, built as an immutable struct. Each When call
 * returns either a new instance carrying the matched result or the current one unchanged, and Else
 * ends the chain. Once a case has matched, later cases are skipped and their condition and result
 * delegates are not invoked, though null delegates still throw. A new instance, or default, starts
 * unmatched.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility
{
    /// <summary>A chain of <c>When</c> cases over an enum value: the first case that matches gives the result, later cases are skipped.</summary>
    public readonly struct WhenEnumValue<TIn, TResult>
        where TIn : struct, Enum
    {
        private readonly TIn value;
        /// <summary>
        /// Only the private constructor sets this; it freezes result for the rest of the chain.
        /// </summary>
        private readonly bool matched;
        private readonly TResult result;

        public WhenEnumValue(TIn value)
        {
            this.value = value;
            this.matched = false;
            // result stays default until a case matches; Else never returns it while matched is
            // false.
            this.result = default!;
        }

        private WhenEnumValue(TIn value, TResult result)
        {
            this.value = value;
            this.matched = true;
            this.result = result;
        }

        public WhenEnumValue<TIn, TResult> When(bool condition, TResult result)
        {
            // The three bool overloads are the base that all the others call; the rest only turn
            // their case into a condition.
            return !this.matched && condition ? new WhenEnumValue<TIn, TResult>(this.value, result) : this;
        }

        public WhenEnumValue<TIn, TResult> When(bool condition, Func<TResult> getResult)
        {
            if (getResult is null) throw new ArgumentNullException(nameof(getResult));
            // getResult runs only for the case that wins, so a costly result is built at most once
            // per chain.
            return !this.matched && condition ? new WhenEnumValue<TIn, TResult>(this.value, getResult()) : this;
        }

        public WhenEnumValue<TIn, TResult> When(bool condition, Func<TIn, TResult> getCaseResult)
        {
            if (getCaseResult is null) throw new ArgumentNullException(nameof(getCaseResult));
            return !this.matched && condition ? new WhenEnumValue<TIn, TResult>(this.value, getCaseResult(this.value)) : this;
        }

        public WhenEnumValue<TIn, TResult> When(TIn caseValue, TResult result)
        {
            // The matched test here guards the call to Is; the bool overload checks matched again.
            // For example, with value Write, When(Read, "r").When(Write, "w").When(Write,
            // "w2").Else("?") gives "w".
            return this.When(!this.matched && this.Is(caseValue), result);
        }

        public WhenEnumValue<TIn, TResult> When(TIn caseValue, Func<TResult> getResult)
        {
            return this.When(!this.matched && this.Is(caseValue), getResult);
        }

        public WhenEnumValue<TIn, TResult> When(TIn caseValue, Func<TIn, TResult> getCaseResult)
        {
            return this.When(!this.matched && this.Is(caseValue), getCaseResult);
        }

        public WhenEnumValue<TIn, TResult> When(Func<TIn> getCaseWhen, TResult result)
        {
            // getCaseWhen is not invoked once a case has matched, because && short-circuits.
            if (getCaseWhen is null) throw new ArgumentNullException(nameof(getCaseWhen));
            return this.When(!this.matched && this.Is(getCaseWhen()), result);
        }

        public WhenEnumValue<TIn, TResult> When(Func<TIn> getCaseWhen, Func<TResult> getResult)
        {
            if (getCaseWhen is null) throw new ArgumentNullException(nameof(getCaseWhen));
            return this.When(!this.matched && this.Is(getCaseWhen()), getResult);
        }

        public WhenEnumValue<TIn, TResult> When(Func<TIn> getCaseWhen, Func<TIn, TResult> getCaseResult)
        {
            if (getCaseWhen is null) throw new ArgumentNullException(nameof(getCaseWhen));
            return this.When(!this.matched && this.Is(getCaseWhen()), getCaseResult);
        }

        public WhenEnumValue<TIn, TResult> When(Func<TIn, bool> getCondition, TResult result)
        {
            if (getCondition is null) throw new ArgumentNullException(nameof(getCondition));
            return this.When(!this.matched && getCondition(this.value), result);
        }

        public WhenEnumValue<TIn, TResult> When(Func<TIn, bool> getCondition, Func<TResult> getResult)
        {
            if (getCondition is null) throw new ArgumentNullException(nameof(getCondition));
            return this.When(!this.matched && getCondition(this.value), getResult);
        }

        public WhenEnumValue<TIn, TResult> When(Func<TIn, bool> getCondition, Func<TIn, TResult> getCaseResult)
        {
            if (getCondition is null) throw new ArgumentNullException(nameof(getCondition));
            return this.When(!this.matched && getCondition(this.value), getCaseResult);
        }

        /// <summary>The result of the first case that matched, else <paramref name="otherwise"/>.</summary>
        public TResult Else(TResult otherwise)
        {
            return this.matched ? this.result : otherwise;
        }

        private bool Is(TIn caseValue)
        {
            // Compares enum values for exact equality, so for a flags enum ReadWrite does not
            // match Read.
            return EqualityComparer<TIn>.Default.Equals(this.value, caseValue);
        }
    }
}
