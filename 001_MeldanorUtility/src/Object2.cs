/*
 * Compares two class instances by reference.
 */
namespace Meldanor.Utility
{
    public static class Object2
    {
        public static bool ReferenceEquals<T>(T left, T right) where T : class
        {
            // With T constrained to class, == on T compares references and never calls an
            // overloaded operator.
            return left == right;
        }

    }
}
