/*
 * Converts between polynomial orders 0 to 8 and CalibrationComputationType values, and turns
 * either one into a display name. The enum overload of ToString goes through ToOrder and then the
 * int overload, so both overloads give the same text. The two converters throw when the input is
 * out of range, but the int ToString does not.
 */
using System;

namespace LADRlib.Calibration
{
    public static class CalCompTypeHelper
    {
        /// <summary>
        /// Maps an order to its computation type: 0 gives Constant, 1 gives Linear, and 2 to 8 give
        /// Poly2 to Poly8; any other order, such as 9 or -1, falls through to the throw.
        /// </summary>
        public static CalibrationComputationType ToCompType(int Order)
        {
            switch (Order)
            {
                case 0:
                    return CalibrationComputationType.Constant;
                case 1:
                    return CalibrationComputationType.Linear;
                case 2:
                    return CalibrationComputationType.Poly2;
                case 3:
                    return CalibrationComputationType.Poly3;
                case 4:
                    return CalibrationComputationType.Poly4;
                case 5:
                    return CalibrationComputationType.Poly5;
                case 6:
                    return CalibrationComputationType.Poly6;
                case 7:
                    return CalibrationComputationType.Poly7;
                case 8:
                    return CalibrationComputationType.Poly8;
            }
            throw new Exception("Unsupported poly order: " + Order.ToString());
        }
        /// <summary>
        /// Exact inverse of ToCompType; any enum member outside these nine cases throws.
        /// </summary>
        public static int ToOrder(CalibrationComputationType CompType)
        {
            switch (CompType)
            {
                case CalibrationComputationType.Constant:
                    return 0;
                case CalibrationComputationType.Linear:
                    return 1;
                case CalibrationComputationType.Poly2:
                    return 2;
                case CalibrationComputationType.Poly3:
                    return 3;
                case CalibrationComputationType.Poly4:
                    return 4;
                case CalibrationComputationType.Poly5:
                    return 5;
                case CalibrationComputationType.Poly6:
                    return 6;
                case CalibrationComputationType.Poly7:
                    return 7;
                case CalibrationComputationType.Poly8:
                    return 8;
            }
            throw new Exception("Unsupported comp type: " + CompType.ToString());
        }
        public static string ToString(CalibrationComputationType CompType)
        {
            return ToString(ToOrder(CompType));
        }
        /// <summary>
        /// Starts from "Poly" plus the number and replaces it only for 0 and 1. There is no range
        /// check, so 12 gives "Poly12" and -1 gives "Poly-1".
        /// </summary>
        public static string ToString(int Order)
        {
            string Out = "Poly" + Order.ToString();
            if (Order == 0)
                Out = "Constant";
            if (Order == 1)
                Out = "Linear";
            return Out;
        }
    }
}
