using System;

namespace GARTARO.C1.Common.OpenCore
{
    /// <summary>
    /// A colour of three channels from 0.0f to 1.0f, in the colour space of the profile it is used with.
    /// </summary>
    public class MultiColor
    {
        private MultiColor(float argR, float argG, float argB)
        {
            R = argR;
            G = argG;
            B = argB;
        }

        /// <summary>
        /// The red channel.
        /// </summary>
        public float R { get; }

        /// <summary>
        /// The green channel.
        /// </summary>
        public float G { get; }

        /// <summary>
        /// The blue channel.
        /// </summary>
        public float B { get; }

        /// <summary>
        /// Creates a colour from its RGB channels.
        /// </summary>
        /// <param name="argR">The red channel.</param>
        /// <param name="argG">The green channel.</param>
        /// <param name="argB">The blue channel.</param>
        /// <param name="argHsvColorConverter">The converter that the caller takes the colour's HSV form with, or null for
        /// <see cref="OpenCoreHsvColorConverter.DefaultInstance"/>; the colour itself holds only its RGB channels.</param>
        public static MultiColor FromRGB(float argR, float argG, float argB, IHsvColorConverter? argHsvColorConverter)
        {
            return new MultiColor(argR, argG, argB);
        }

        /// <summary>
        /// Converts colours between RGB and HSV. All values are from 0.0f to 1.0f.
        /// </summary>
        public interface IHsvColorConverter
        {
            void RGBtoHSV(float argR, float argG, float argB, out float argH, out float argS, out float argV);

            void HSVtoRGB(float argH, float argS, float argV, out float argR, out float argG, out float argB);
        }

        /// <summary>
        /// The hexcone conversion between RGB and HSV; a hue of 0.0f and 1.0f is red.
        /// </summary>
        public class OpenCoreHsvColorConverter : IHsvColorConverter
        {
            /// <summary>
            /// The shared instance.
            /// </summary>
            public static OpenCoreHsvColorConverter DefaultInstance { get; } = new OpenCoreHsvColorConverter();

            /// <inheritdoc />
            public void RGBtoHSV(float argR, float argG, float argB, out float argH, out float argS, out float argV)
            {
                float max = Math.Max(argR, Math.Max(argG, argB));
                float min = Math.Min(argR, Math.Min(argG, argB));
                float delta = max - min;
                argV = max;
                argS = max > 0f ? delta / max : 0f;
                if (delta <= 0f)
                {
                    // A grey has no hue.
                    argH = 0f;
                    return;
                }
                float sector;
                if (max == argR)
                {
                    sector = (argG - argB) / delta;
                }
                else if (max == argG)
                {
                    sector = (argB - argR) / delta + 2f;
                }
                else
                {
                    sector = (argR - argG) / delta + 4f;
                }
                argH = sector / 6f;
                if (argH < 0f)
                {
                    argH += 1f;
                }
            }

            /// <inheritdoc />
            public void HSVtoRGB(float argH, float argS, float argV, out float argR, out float argG, out float argB)
            {
                float hue = (argH - (float)Math.Floor(argH)) * 6f;
                int sector = (int)Math.Floor(hue) % 6;
                float fraction = hue - (float)Math.Floor(hue);
                float p = argV * (1f - argS);
                float q = argV * (1f - argS * fraction);
                float t = argV * (1f - argS * (1f - fraction));
                switch (sector)
                {
                    case 0: argR = argV; argG = t; argB = p; break;
                    case 1: argR = q; argG = argV; argB = p; break;
                    case 2: argR = p; argG = argV; argB = t; break;
                    case 3: argR = p; argG = q; argB = argV; break;
                    case 4: argR = t; argG = p; argB = argV; break;
                    default: argR = argV; argG = p; argB = q; break;
                }
            }
        }
    }
}
