/*
 * Converts lengths between points and a property page's units by mapping the caller's enum onto a
 * private one through its integer value, so position alone decides: 0 is cm, 1 inch, 2 display.
 * Other values yield an empty name, or a message box and 0.
 */
using System;

namespace MidaDex {
    /// <summary>
    /// The one copy that every property page calls. Each page passes its own supportedUnits
    /// enum; all of them list cm, inch and display in that order.
    /// </summary>
    public class UnitConverter {
        private enum supportedUnits { cm, inch, display }
        /// <summary>
        /// With 72 points and 2.54 cm per inch, 72 / 2.54 ≈ 28.34646, so 2.54 cm gives 72 points.
        /// </summary>
        public const float CMtoPoints_ConversionFactor = 28.34646f;	// points=cm*CMtoPoints_ConversionFactor

        public static string UnitsName(Enum pageUnits) {
            // Casting an out-of-range integer to an enum does not throw, so such values fall
            // through to the final else.
            supportedUnits units = (supportedUnits)Convert.ToInt32(pageUnits);
            if (units == supportedUnits.inch)
                return "inch";
            else if (units == supportedUnits.cm)
                return "cm";
            else if (units == supportedUnits.display)
                return "disp";
            else
                return "";
        }

        // convert value in points (1/72 inch = .3528 mm) to units 
        public static float PointsToUnits(float value, Enum pageUnits) {
            // Runs outside the try; Convert.ToInt32 returns 0 for a null argument, so a null
            // pageUnits is treated as cm.
            supportedUnits units = (supportedUnits)Convert.ToInt32(pageUnits);
            try {
                // Display units run 75 per 72 points: 144 points gives 2 inch, 5.08 cm or 150
                // display.
                if (units == supportedUnits.inch)
                    return value / 72f;
                else if (units == supportedUnits.cm)
                    return value / CMtoPoints_ConversionFactor;
                else if (units == supportedUnits.display)
                    return value * 75.0f / 72;
                else {
                    System.Windows.Forms.MessageBox.Show("Units Error - unsupported units type");
                    return 0f;
                }
            }
            catch (Exception ex) {
                Debugger.errorOut("UnitConverter:PointsToUnits",ex);
                return 0f;
            }
        }

        public static float UnitsToPoints(float value, Enum pageUnits) {
            supportedUnits units = (supportedUnits)Convert.ToInt32(pageUnits);
            try {
                // Inverse of PointsToUnits: 1 inch, 2.54 cm or 75 display all give 72 points.
                if (units == supportedUnits.inch)
                    return value * 72;
                else if (units == supportedUnits.cm)
                    return value * CMtoPoints_ConversionFactor;
                else if (units == supportedUnits.display)
                    return value * 72.0f / 75.0f;
                else {
                    System.Windows.Forms.MessageBox.Show("Units Error - unsupported units type");
                    return 0f;
                }
            }
            catch (Exception ex) {
                Debugger.errorOut("UnitConverter:UnitsToPoints",ex);
                return 0f;
            }
        }
    }
}
