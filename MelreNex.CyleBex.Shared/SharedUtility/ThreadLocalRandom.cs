using System;
using System.Threading;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    /// <summary>
    /// One Random per thread, each with its own seed, since Random is not thread-safe.
    /// </summary>
    public static class ThreadLocalRandom
    {
        private static int _seed = Environment.TickCount;

        private static readonly ThreadLocal<Random> Random = new ThreadLocal<Random>(() => new Random(Interlocked.Increment(ref _seed)));

        public static int Next(int minValue, int maxValue) => Random.Value.Next(minValue, maxValue);

        public static double NextDouble() => Random.Value.NextDouble();
    }
}
