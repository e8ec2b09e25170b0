using System;

namespace Meldanor.Utility
{
    /// <summary>
    ///  Utilities for comparing floating point numbers, in order to avoid troubling quirks
    ///  like "01.29999999999999716009+12.100000000000000751974 = 13.399999999999999911183",
    ///  where somehow, overall precision can be lost for "non-large" values, and where
    ///  "surely equivalent" calculations can be compared and deemed unequal because of unexpected
    ///  evaluation-order calculation differences (yielding slightly different sub-sums, and so on).
    /// </summary>
    [Obsolete("(Not obsolete) This class is not production-ready yet, with many unit-test failures.")]
    public static class FloatingPointComparisons
    {
        public static bool Equal4DP(double x, double y)
        {
            bool? isNaN = DoIsNaN(x, y);
            if (isNaN.HasValue)
                return isNaN.Value;
            bool? isInfinity = DoIsInfinity(x, y);
            if (isInfinity.HasValue)
                return isInfinity.Value;

            double zero = Math.Min(x, y);
            return (Math.Max(x, y) - zero) <= 0.0001;
        }


        private static bool? DoIsNaN(double x, double y)
        {
            if (double.IsNaN(x))
                if (double.IsNaN(y))
                    return true;
                else
                    return false;
            else if (double.IsNaN(y))
                return false;
            else
                return null;
        }


        private static bool? DoIsInfinity(double x, double y)
        {
            if (double.IsInfinity(x))
                if (double.IsInfinity(y))
                    return double.IsPositiveInfinity(x) == double.IsPositiveInfinity(y);
                else
                    return false;
            else if (double.IsInfinity(y))
                return false;
            else
                return null;
        }
    }
}
