using System;
using System.Security.Cryptography;

namespace Meldanor.Utility
{
    public static class RandomExtensions
    {
        /// <summary>Returns a uniformly distributed value in [0, <paramref name="exclusiveMax"/>) drawn from <paramref name="rng"/>.</summary>
        public static int GetNextInt32(this RandomNumberGenerator rng, int exclusiveMax)
        {
            if (rng is null) throw new ArgumentNullException(nameof(rng));
            if (exclusiveMax <= 0) throw new ArgumentOutOfRangeException(nameof(exclusiveMax), exclusiveMax, "Value must be positive.");

            // Draws at or above the largest multiple of exclusiveMax would favour the low results: draw again.
            uint range = (uint)exclusiveMax;
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            uint draw;
            do
            {
                draw = rng.GetNextUInt32();
            }
            while (draw >= limit);

            return (int)(draw % range);
        }

        public static uint GetNextUInt32(this RandomNumberGenerator rng)
        {
            if (rng is null) throw new ArgumentNullException(nameof(rng));

            byte[] bytes = new byte[4];
            rng.GetBytes(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }
    }
}
