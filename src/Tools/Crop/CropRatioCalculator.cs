using System;
using GARTARO.C1.ImageCoreWrapper.ImageCore;

namespace GARTARO.C1.ViewModels.Tools.Crop
{
	/// <summary>Handles calculating the ratio</summary>
	public class CropRatioCalculator
	{
		// Upper bound for the factor search
		private const int c_maxFactor = 50;

		/// <summary>
		/// Simplify ratio helper method
		/// </summary>
		/// <param name="argRational">The ratio to simplify</param>
		/// <returns>A simplified ratio</returns>
		public static Rational CalculateSimplifiedRatio(Rational argRational)
		{
			float width = argRational.Numerator;
			float height = argRational.Denominator;

			// Check for boundary condition. 
			if (width < 0 || height <= 0)
			{
				// Negative width or non-positive height is returned unchanged. A zero width finds
				// no match, so it also comes back as it was.
				return argRational;
			}

			// This caluation will consider 1:1.01 as a square. This is true from a product perspective. 
			// the product ratio algorithm will start to drift at around factors of denominator 50 and greater. So we want to protect against machine 
			// inaccuracies as well as carrying out the algorithm into a reasonable range of values. 
			float fullRatio = width / height;

			int newWidth;
			int newHeight;
			int factor = 1;
			newHeight = factor;
			// Convert.ToInt32 rounds halves to even, so 1.5 becomes 2.
			newWidth = Convert.ToInt32(fullRatio * factor);
			if (newWidth < 1)
			{
				newWidth = 1;
			}

			factor++;
			// Tries heights 1 to 50 until the rounded width is within 0.01 of the ratio. For
			// 3000:2000, height 1 gives 2:1 and height 2 gives 3:2, which matches.
			while (factor <= c_maxFactor && Math.Abs((float) newWidth / newHeight - fullRatio) > 0.01)
			{
				newHeight = factor;
				newWidth = Convert.ToInt32(fullRatio * factor);
				// negative width check to prevent out of bounds errors in the ratio algorithm
				if (newWidth < 1)
				{
					newWidth = 1;
				}

				factor++;
			}

			// Without a match up to the limit, the original values are kept.
			if (Math.Abs((float) newWidth / newHeight - fullRatio) <= 0.01)
			{
				width = newWidth;
				height = newHeight;
			}

			return new Rational(Convert.ToInt32(width), Convert.ToInt32(height));
		}
	}
}
