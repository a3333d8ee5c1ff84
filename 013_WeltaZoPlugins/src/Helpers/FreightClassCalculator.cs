using System.Collections.Generic;
using System.Linq;

namespace WeltaZo.Plugins.Helpers
{
    /// <summary>
    /// Utility class for dealing with Freight Classes
    /// </summary>
    public sealed class FreightClassCalculator
    {
        static FreightClassCalculator()
        {
            map = new List<FreightClassDenisty>
                {
                    new FreightClassDenisty { Class = "500", LowerBound = 0.0M, UpperBound = 0.5M },
                    new FreightClassDenisty { Class = "400", LowerBound = 0.5M, UpperBound = 1.0M},
                    new FreightClassDenisty { Class = "300", LowerBound = 1.0M, UpperBound = 2.0M},
                    new FreightClassDenisty { Class = "250", LowerBound = 2.0M, UpperBound = 3.0M},
                    new FreightClassDenisty { Class = "200", LowerBound = 3.0M, UpperBound = 4.0M},
                    new FreightClassDenisty { Class = "175", LowerBound = 4.0M, UpperBound = 5.0M},
                    new FreightClassDenisty { Class = "150", LowerBound = 5.0M, UpperBound = 6.0M},
                    new FreightClassDenisty { Class = "125", LowerBound = 6.0M, UpperBound = 8.0M},
                    new FreightClassDenisty { Class = "110", LowerBound = 8.0M, UpperBound = 9.0M},
                    new FreightClassDenisty { Class = "100", LowerBound = 9.0M, UpperBound = 10.5M},
                    new FreightClassDenisty { Class = "92.5", LowerBound = 10.5M, UpperBound = 12.0M},
                    new FreightClassDenisty { Class = "85", LowerBound = 12.0M, UpperBound = 13.5M},
                    new FreightClassDenisty { Class = "77.5", LowerBound = 13.5M, UpperBound = 15.0M},
                    new FreightClassDenisty { Class = "70", LowerBound = 15.0M, UpperBound = 22.5M},
                    new FreightClassDenisty { Class = "65", LowerBound = 22.5M, UpperBound = 30.0M},
                    new FreightClassDenisty { Class = "60", LowerBound = 30.0M, UpperBound = 35.0M},
                    new FreightClassDenisty { Class = "55", LowerBound = 35.0M, UpperBound = 50.0M},
                    new FreightClassDenisty { Class = "50", LowerBound = 50.0M, UpperBound = 999999M },
                };
        }

        private FreightClassCalculator()
        {
        }

        /// <summary>
        /// Calculate a Freight Class (e.g. "500", "150", "50", etc)
        /// from the density of a package
        /// </summary>
        /// <param name="weightInPounds">the weight of the package, in pounds</param>
        /// <param name="lengthInInches">the length of the package, in inches</param>
        /// <param name="widthInInches">the width of teh package, in inches</param>
        /// <param name="heightInInches">the height of the package, in inches</param>
        public static string FromDensity(decimal weightInPounds, int lengthInInches, int widthInInches, int heightInInches)
        {
            return FromDensity(weightInPounds,
                               System.Convert.ToDecimal(lengthInInches),
                               System.Convert.ToDecimal(widthInInches),
                               System.Convert.ToDecimal(heightInInches));
        }

        /// <summary>
        /// Calculate a Freight Class (e.g. "500", "150", "50", etc)
        /// from the density of a package
        /// </summary>
        /// <param name="weightInPounds">the weight of the package, in pounds</param>
        /// <param name="lengthInInches">the length of the package, in inches</param>
        /// <param name="widthInInches">the width of teh package, in inches</param>
        /// <param name="heightInInches">the height of the package, in inches</param>
        public static string FromDensity(decimal weightInPounds, decimal lengthInInches, decimal widthInInches, decimal heightInInches)
        {
            // calculate Cubic Feet
            decimal cubicFeet = (ValueOrMinimumForDensity(lengthInInches)
                                 * ValueOrMinimumForDensity(widthInInches)
                                 * ValueOrMinimumForDensity(heightInInches))
                                / 1728;

            // calculate density; pounds per cubic foot
            decimal density = ValueOrMinimumForDensity(weightInPounds) / cubicFeet;

            // which class based on density?
            var foundSize = map.FirstOrDefault(x => density >= x.LowerBound && density < x.UpperBound);

            if (foundSize == null)
            {
                if (density > map.Last().UpperBound)
                {
                    foundSize = map.Last(); // size it up
                }
                else
                {
                    foundSize = map.First(); // size it down
                }
            }

            return foundSize.Class;
        }

        /// <summary>
        ///  Avoid divide by zero errors
        /// </summary>
        private static decimal ValueOrMinimumForDensity(decimal value)
        {
            if (value <= 0.0m)
            {
                value = .01m;
            }

            return value;
        }

        private class FreightClassDenisty
        {
            public string Class { get; set; }

            public decimal LowerBound { get; set; }

            public decimal UpperBound { get; set; }
        }

        private static readonly List<FreightClassDenisty> map;
    }
}
