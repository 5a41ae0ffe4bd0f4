namespace GARTARO.C1.Framework
{
    /// <summary>
    /// Small numeric helpers.
    /// </summary>
    public static class MathHelper
    {
        /// <summary>
        /// Returns <paramref name="argValue"/> limited to the range from <paramref name="argMin"/> to <paramref name="argMax"/>.
        /// </summary>
        public static float Clamp(float argValue, float argMin, float argMax)
        {
            if (argValue < argMin) return argMin;
            if (argValue > argMax) return argMax;
            return argValue;
        }

        /// <summary>
        /// Returns <paramref name="argValue"/> limited to the range from <paramref name="argMin"/> to <paramref name="argMax"/>.
        /// </summary>
        public static double Clamp(this double argValue, double argMin, double argMax)
        {
            if (argValue < argMin) return argMin;
            if (argValue > argMax) return argMax;
            return argValue;
        }
    }
}
