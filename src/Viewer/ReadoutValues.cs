namespace GARTARO.C1.ViewModels.Viewer
{
    /// <summary>
    /// Immutable set of four readouts, each a display string with a colour tag. V1 to V4 follow the
    /// constructor's argument order.
    /// </summary>
    public class ReadoutValues
    {
        /// <summary>   Initializes a new instance of the ReadoutValues class. </summary>
        /// <param name="argR1">    The argument r 1. </param>
        /// <param name="argC1">    The argument c 1. </param>
        /// <param name="argR2">    The argument r 2. </param>
        /// <param name="argC2">    The argument c 2. </param>
        /// <param name="argR3">    The argument r 3. </param>
        /// <param name="argC3">    The argument c 3. </param>
        /// <param name="argR4">    The argument r 4. </param>
        /// <param name="argC4">    The argument c 4. </param>
        public ReadoutValues(string argR1, ReadoutColors argC1,
                             string argR2, ReadoutColors argC2,
                             string argR3, ReadoutColors argC3,
                             string argR4, ReadoutColors argC4)
        {
            V1 = new ReadoutValue(argR1, argC1);
            V2 = new ReadoutValue(argR2, argC2);
            V3 = new ReadoutValue(argR3, argC3);
            V4 = new ReadoutValue(argR4, argC4);
        }

        /// <summary>   Gets the v 1. </summary>
        /// <value> The v 1. </value>
        public ReadoutValue V1 { get; }

        /// <summary>   Gets the v 2. </summary>
        /// <value> The v 2. </value>
        public ReadoutValue V2 { get; }

        /// <summary>   Gets the v 3. </summary>
        /// <value> The v 3. </value>
        public ReadoutValue V3 { get; }

        /// <summary>   Gets the v 4. </summary>
        /// <value> The v 4. </value>
        public ReadoutValue V4 { get; }

        /// <summary>   Values that represent readout colors. </summary>
        public enum ReadoutColors
        {
            /// <summary>
            /// None is the zero value, so a default ReadoutColors is None.
            /// </summary>
            None,
            Red,
            Green,
            Blue,
            Cyan,
            Magenta,
            Yellow,
            Kelvin,
            Lab_L,
            Lab_A,
            Lab_B,
            Luminance
        }

        /// <summary>
        /// Pairs one display string with its colour. The string is stored as given, including null.
        /// </summary>
        public class ReadoutValue
        {
            /// <summary>   Initializes a new instance of the ReadoutValues.ReadoutValue class. </summary>
            /// <param name="argValue"> The value to display. </param>
            /// <param name="argColor"> The color for the readout (color will apply to the display). </param>
            public ReadoutValue(string argValue, ReadoutColors argColor)
            {
                Value = argValue;
                Color = argColor;
            }

            /// <summary>   Gets the value. </summary>
            /// <value> The value. </value>
            public string Value { get; }

            /// <summary>   Gets the color. </summary>
            /// <value> The color. </value>
            public ReadoutColors Color { get; }
        }
    }
}
