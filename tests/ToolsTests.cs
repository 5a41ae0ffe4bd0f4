/*
 * Tests for the crop ratio and white balance helpers, calling each static helper directly with
 * NSubstitute fakes of the core variant, image and property set, so clamping and fallback are
 * checked without real colour conversion.
 */
using GARTARO.C1.Common;
using GARTARO.C1.Core;
using GARTARO.C1.ImageCoreWrapper.ImageCore;
using GARTARO.C1.ModelEntities;
using GARTARO.C1.ViewModels.Tools.Crop;
using GARTARO.C1.ViewModels.Tools.WhiteBalance;
using NSubstitute;
using Xunit;

namespace GARTARO.C1.ViewModels.Tests
{
    public class ToolsTests
    {
        /// <summary>
        /// Ratios reduce by their greatest common divisor, so 3000:2000 shares 1000 and becomes
        /// 3:2, and 1920:1080 shares 120 and becomes 16:9; pairs with a negative or zero side are
        /// expected back unchanged.
        /// </summary>
        [Theory]
        [InlineData(3000, 2000, 3, 2)]
        [InlineData(1920, 1080, 16, 9)]
        [InlineData(-4, 3, -4, 3)]
        [InlineData(4, 0, 4, 0)]
        [InlineData(0, 5, 0, 5)]
        public void CropRatioCalculator_SimplifiesOrKeepsRatio(int argWidth, int argHeight, int argExpectedWidth, int argExpectedHeight)
        {
            var result = CropRatioCalculator.CalculateSimplifiedRatio(new Rational(argWidth, argHeight));

            Assert.Equal(new Rational(argExpectedWidth, argExpectedHeight), result);
        }

        [Fact]
        public void WhiteBalanceConverter_IncrementClampsAndKeepsOtherValue()
        {
            var variant = Substitute.For<ICoreVariant>();
            var image = Substitute.For<ICoreImage>();
            variant.CoreImage.Returns(image);
            var whiteBalance = new ColorRGB(1, 1, 1);
            // Out arguments are indexed by position, so c[1] and c[2] set the converted
            // temperature and tint to 5000 and 10 for this exact colour.
            image.When(i => i.ConvertWhiteBalanceToTemperatureAndTint(whiteBalance, out Arg.Any<float>(), out Arg.Any<float>()))
                 .Do(c => { c[1] = 5000f; c[2] = 10f; });

            WhiteBalanceConverter.IncrementWhiteBalanceTemperature(variant, whiteBalance, new Range(2000, 5500), 1000);
            WhiteBalanceConverter.IncrementWhiteBalanceTint(variant, whiteBalance, new Range(-50, 50), -100);

            image.Received(1).ConvertTemperatureAndTintToWhiteBalance(5500f, 10f, out Arg.Any<ColorRGB>());
            image.Received(1).ConvertTemperatureAndTintToWhiteBalance(5000f, -50f, out Arg.Any<ColorRGB>());
        }

        [Fact]
        public void WhiteBalanceConverter_WithoutCoreImageGivesZeroAndBlack()
        {
            var variant = Substitute.For<ICoreVariant>();
            // With no core image to convert through, both directions must return zeros (zero
            // temperature and tint, black colour) without throwing.
            variant.CoreImage.Returns((ICoreImage?)null);

            Assert.Equal((0f, 0f), WhiteBalanceConverter.WhiteBalanceToTemperatureTint(variant, new ColorRGB(1, 2, 3)));
            Assert.Equal(new ColorRGB(0, 0, 0), WhiteBalanceConverter.TemperatureTintToWhiteBalance(variant, 5000, 0));
        }

        [Fact]
        public void WhiteBalanceHelper_TakesSourceThenVariantThenDefault()
        {
            var source = Substitute.For<IPropertySet>();
            var variant = Substitute.For<ICoreVariant>();
            var fromVariant = new ColorRGB(0.5f, 0.5f, 0.5f);
            var fallback = new ColorRGB(0.9f, 0.9f, 0.9f);
            // The source substitute has nothing stubbed, so the default call reaches the variant's
            // stored value; turning off the local adjustments layer skips that value and leaves
            // the settings default.
            variant.TryGetValue("WhiteBalance", out Arg.Any<ColorRGB>()).Returns(c => { c[1] = fromVariant; return true; });
            variant.Settings.GetDefaultValue<ColorRGB>("WhiteBalance").Returns(fallback);

            Assert.Equal(fromVariant, WhiteBalanceHelper.GetWhiteBalance(source, variant));
            Assert.Equal(fallback, WhiteBalanceHelper.GetWhiteBalance(source, variant, argUseLocalAdjustmentsLayer: false));
        }
    }
}
