/*
 * Reads each argument as a WIDTH:HEIGHT ratio and passes it to a SimpleCommand, whose action
 * parses it into a Rational, simplifies it with CropRatioCalculator and prints it with its label.
 * Arguments are handled in order; exits with 1 and usage text when none are given, else 0.
 */
using System;
using System.Windows.Input;
using GARTARO.C1.ImageCoreWrapper.ImageCore;
using GARTARO.C1.ViewModels.Collections;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.Tools.Crop;

namespace GARTARO.C1.ViewModels.Example
{
    /// <summary>
    /// Simplifies each crop ratio given as WIDTH:HEIGHT on the command line through a command of the
    /// library, and prints the ratio choices it made.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] argArgs)
        {
            if (argArgs.Length == 0)
            {
                Console.WriteLine("usage: example WIDTH:HEIGHT [WIDTH:HEIGHT ...]   e.g. example 3000:2000 1920:1080");
                // A nonzero exit code marks the call without ratios.
                return 1;
            }

            var simplify = new SimpleCommand<string>(argRatio =>
            {
                // An argument without a colon makes parts[1] throw, and a non-numeric part makes
                // int.Parse throw; either exception leaves Main and stops the remaining arguments.
                var parts = argRatio!.Split(':');
                var ratio = new Rational(int.Parse(parts[0]), int.Parse(parts[1]));
                var simplified = CropRatioCalculator.CalculateSimplifiedRatio(ratio);
                var choice = new TextValuePair<Rational>(simplified, $"{simplified.Numerator}:{simplified.Denominator}");
                Console.WriteLine($"{argRatio} -> {choice}");
            });

            foreach (var argument in argArgs)
            {
                if (((ICommand)simplify).CanExecute(argument))
                {
                    simplify.Execute(argument);
                }
            }

            return 0;
        }
    }
}
