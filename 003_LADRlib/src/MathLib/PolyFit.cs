/*
 * Fits least-squares polynomials to time-series data. Background and calibration computation types
 * map to an order, AutoOrder caps that order by the number of points available, and Fit turns
 * DataPoint lists or raw arrays into coefficients through MathNet.Numerics using QR decomposition.
 * PolyFitEquation keeps the coefficients in ascending power order and evaluates, scales, copies
 * and compares them term by term. A failed input check makes Fit return a constant-zero equation
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using LADRlib.Background;
using LADRlib.Calibration;
using LADRlib.Data;

namespace LADRlib.MathLib
{
    public static class PolyFit
    {

        #region Simple Methods used to automatically convert methods into the Polynomial types needed for this code.
        /// <summary>
        /// Maps each supported background type to its order, Constant to 0 up through Poly8 to 8;
        /// any other member throws.
        /// </summary>
        public static int BackgroundTypeToOrder(BackgroundComputationType CompType)
        {
            // Unable to use a stright convert: Convert.ToInt32
            int RetVal = 0;
            switch (CompType)
            {
                case BackgroundComputationType.Constant:
                    {
                        RetVal = 0;
                        break;
                    }
                case BackgroundComputationType.Linear:
                    {
                        RetVal = 1;
                        break;
                    }
                case BackgroundComputationType.Poly2:
                    {
                        RetVal = 2;
                        break;
                    }
                case BackgroundComputationType.Poly3:
                    {
                        RetVal = 3;
                        break;
                    }
                case BackgroundComputationType.Poly4:
                    {
                        RetVal = 4;
                        break;
                    }
                case BackgroundComputationType.Poly5:
                    {
                        RetVal = 5;
                        break;
                    }
                case BackgroundComputationType.Poly6:
                    {
                        RetVal = 6;
                        break;
                    }
                case BackgroundComputationType.Poly7:
                    {
                        RetVal = 7;
                        break;
                    }
                case BackgroundComputationType.Poly8:
                    {
                        RetVal = 8;
                        break;
                    }
                default:
                    {
                        throw new Exception("Unsupported curve type for poly order conversion.");
                    }
            }
            return RetVal;
        }
        /// <summary>
        /// Gives the same mapping for calibration types.
        /// </summary>
        public static int CalibrationTypeToOrder(CalibrationComputationType CompType)
        {
            // Unable to use a stright convert: Convert.ToInt32
            int RetVal = 0;
            switch (CompType)
            {
                case CalibrationComputationType.Constant:
                    {
                        RetVal = 0;
                        break;
                    }
                case CalibrationComputationType.Linear:
                    {
                        RetVal = 1;
                        break;
                    }
                case CalibrationComputationType.Poly2:
                    {
                        RetVal = 2;
                        break;
                    }
                case CalibrationComputationType.Poly3:
                    {
                        RetVal = 3;
                        break;
                    }
                case CalibrationComputationType.Poly4:
                    {
                        RetVal = 4;
                        break;
                    }
                case CalibrationComputationType.Poly5:
                    {
                        RetVal = 5;
                        break;
                    }
                case CalibrationComputationType.Poly6:
                    {
                        RetVal = 6;
                        break;
                    }
                case CalibrationComputationType.Poly7:
                    {
                        RetVal = 7;
                        break;
                    }
                case CalibrationComputationType.Poly8:
                    {
                        RetVal = 8;
                        break;
                    }
                default:
                    {
                        throw new Exception("Unsupported curve type for poly order conversion.");
                    }
            }
            return RetVal;
        }
        #endregion

        #region Simple method to correct polynomial fits to either 0 or (number of datapoints - 1) automatically.

        /// <summary>
        /// Converts the type to an order first, so an unsupported type throws before any capping is
        /// done.
        /// </summary>
        public static int AutoOrder(int NumIntegrationPeriods, BackgroundComputationType CompType)
        {
            return AutoOrder(NumIntegrationPeriods, BackgroundTypeToOrder(CompType));
        }
        public static int AutoOrder(int NumIntegrationPeriods, CalibrationComputationType CompType)
        {
            return AutoOrder(NumIntegrationPeriods, CalibrationTypeToOrder(CompType));
        }
        /// <summary>
        /// n points fix at most a degree n − 1 polynomial, so with 3 periods and a desired order of
        /// 5 the result is 2, and zero or negative periods give 0. A desired order that is already
        /// low enough, including a negative one, comes back unchanged.
        /// </summary>
        public static int AutoOrder(int NumIntegrationPeriods, int DesiredOrder)
        {
            // AutoOrder(..) does not call try..catch, because there is no documentation explicitly describing how to trap for it in the documentation.
            int AnOrder = DesiredOrder;
            if (NumIntegrationPeriods <= 0)
            {
                // Cannot have -1 order. It may be possible to have zero order, depending on the curve type.
                AnOrder = 0;
            }
            else if (DesiredOrder > (NumIntegrationPeriods - 1))
            {
                // Cannot have a polynomial curve with order higher then the integration periods - 1. WE SET TO THIS VALUE if we were passed a value which was too high.
                AnOrder = NumIntegrationPeriods - 1;
            }
            return AnOrder;
        }

        #endregion

        #region Fit Functions

        /// <summary>
        /// Flattens DataPoints into parallel arrays, with X taken from TimePoint and Y from either
        /// raw counts or counts per second. A null list gives two empty arrays, and a null entry
        /// gives 0 for both X and Y.
        /// </summary>
        private static void ConvertDataToArrays(List<DataPoint> D, DataPointDataType DataType, out Double[] xdata, out Double[] ydata)
        {
            // Convert into double Arrays
            if (D == null)
            {
                xdata = new Double[0];
                ydata = new Double[0];
                return;
            }
            xdata = new Double[D.Count];
            ydata = new Double[D.Count];

            for (int i = 0; i < D.Count; i++)
            {
                DataPoint DP = D[i];
                if (DP == null)
                {
                    // Not even a DataPoint is present here
                    xdata[i] = 0.0;
                    ydata[i] = 0.0;
                    continue;
                }
                // We have a DataPoint here, assume that we have data.
                xdata[i] = DP.TimePoint;
                switch (DataType)
                {
                    case DataPointDataType.Counts:
                        {
                            ydata[i] = DP.Counts.Number;
                            break;
                        }
                    case DataPointDataType.CPS:
                        {
                            ydata[i] = DP.GetCPSdbl();
                            break;
                        }
                    // For any other data type, ydata[i] keeps its default of 0 while xdata[i]
                    // holds the time, so that point still enters the fit at y = 0.
                    default:
                        {
                            // Dont use anything else for fitting
                            continue;
                        }
                }
            }
        }

        public static PolyFitEquation Fit(DataList D, int Order, DataPointDataType DataType)
        {
            return Fit(D.MassData, Order, DataType);
        }
        /// <summary>
        /// Both arrays keep one slot per list entry, null entries included, so X and Y have the
        /// same length when they reach the array overload.
        /// </summary>
        public static PolyFitEquation Fit(List<DataPoint> D, int Order, DataPointDataType DataType)
        {
            double[] xdata, ydata;
            ConvertDataToArrays(D, DataType, out xdata, out ydata);
            return Fit(xdata, ydata, Order);
        }
        /// <summary>
        /// The checks throw into their own catch, so any exception raised while checking gives an
        /// order-0 equation with a single zero term, and Compute then returns 0 for every x.
        /// </summary>
        public static PolyFitEquation Fit(Double[] xdata, Double[] ydata, int Order)
        {
            try
            {
                // This series of tests should be checked for before calling this routine, in the background sequence.
                if (xdata.Length != ydata.Length)
                {
                    throw new Exception("X and Y data lists must be same length.");
                }
                if ((xdata == null) || (xdata.Length == 0))
                {
                    throw new Exception("No data for X.");
                }
                if ((ydata == null) || (ydata.Length == 0))
                {
                    throw new Exception("No data for Y.");
                }
                if (Order < 0)
                {
                    throw new Exception("Order is too low.");
                }
                // 4 points allow at most a cubic; callers can stay within this limit by calling
                // AutoOrder first.
                if (Order > xdata.Length - 1)
                {
                    throw new Exception("Order is too high.");
                }
            }
            catch
            {
                return new PolyFitEquation(null, 0);
            }

            // Force MathNet to only use 1 core. It is not using much of the power. THis also fixes the multi-thread issue when using MathNET with the fit library.
            MathNet.Numerics.Control.UseSingleThread();

            // MathNet returns coefficients lowest power first, which is the order
            // PolyFitEquation.Compute reads them in. The single-thread setting above is a static
            // MathNet control, so it holds for the whole process and not only for this call.
            PolyFitEquation NewPoly = new PolyFitEquation(MathNet.Numerics.Fit.Polynomial(xdata, ydata, Order, MathNet.Numerics.LinearRegression.DirectRegressionMethod.QR), Order);
            // No goodness of fit is computed, so R2 is set to NaN to mark it as unset.
            NewPoly.R2 = Double.NaN;

            return NewPoly;
        }

        #endregion

    }

    /// <summary>
    /// Terms[i] multiplies x^i, and Terms.Length must equal Order + 1; the array constructor
    /// enforces this, but direct writes to the fields do not.
    /// </summary>
    [Serializable]
    public class PolyFitEquation
    {
        /// <summary>
        /// Containing class for storing a polynomial fit equation. This is a Poly-i order equation of the form Sum(Terms(i) * x ^ i) where x is the argument to Compute(x).
        /// </summary>
        /// <remarks></remarks>
        public int Order;
        public Double[] Terms;
        public Double R2;

        /// <summary>
        /// Multiplying every coefficient scales Compute's result by the same factor at every x;
        /// terms {1, 2} scaled by 3 become {3, 6}.
        /// </summary>
        public void ScaleInPlace(double ScalingFactor)
        {
            if (Terms != null)
            {
                for (int i = 0; i < Terms.Length; i++)
                {
                    Terms[i] = (Terms[i] * ScalingFactor);
                }
            }
        }

        public PolyFitEquation()
        {
            return;
        }

        /// <summary>
        /// Null or empty terms give a zero constant (Order 0 with one zero term) and ignore _Order.
        /// Otherwise the caller's array is stored by reference, so the caller's later writes show
        /// through.
        /// </summary>
        public PolyFitEquation(Double[] _Terms, int _Order)
        {
            if (_Terms == null || _Terms.Length == 0)
            {
                Order = 0;
                Terms = new Double[1];
            }
            else
            {
                Order = _Order;
                Terms = _Terms;
            }
            // Rejects a mismatch such as three terms with order 1, because Compute reads exactly
            // Order + 1 terms.
            if (Terms.Length != Order + 1)
            {
                throw new Exception("Order does not match number of terms.");
            }
        }

        /// <summary>
        /// Makes a copy of this object that is a deep copy, creating a NEW instance of all array members
        /// </summary>
        /// <returns></returns>
        public PolyFitEquation Clone()
        {
            // The parameterless constructor skips the length check, so the copy's Terms is exactly
            // as long as the source's.
            PolyFitEquation clone = new PolyFitEquation();
            clone.Order = Order;
            clone.R2 = R2;
            if (Terms != null)
            {
                clone.Terms = new Double[Terms.Length];
                Terms.CopyTo(clone.Terms, 0);
            }
            return clone;
        }

        public Value Compute(Value x)
        {
            return new Value(Compute(x.Number));
        }

        /// <summary>
        /// Sums Terms[i]·x^i for i from 0 to Order; Math.Pow(x, 0) is 1 even at x = 0, so the
        /// constant term always counts. Terms {1, 2, 3} at x = 2 give 1 + 4 + 12 = 17.
        /// </summary>
        public Double Compute(Double x)
        {
            // Simple polynomial expansion
            Double Ret = 0.0;
            for (int i = 0; i <= Order; i++)
            {
                Ret += Math.Pow(x, i) * Terms[i];
            }
            return Ret;
        }

        public override string ToString()
        {
            string q = "";

            if (Order == 0)
            {
                q += "Constant [Poly0]";
            }
            else if (Order == 1)
            {
                q += "Linear [Poly1]";
            }
            else
            {
                q += "Poly" + Order.ToString();
            }
            q += " {";
            if (Terms != null)
            {
                String[] d = new String[Terms.Length];
                for (int i = 0; i < Terms.Length; i++)
                {
                    d[i] = Terms[i].ToString("N8");
                }
                q += string.Join(", ", d);
            }
            // R2 is NaN for fits made by PolyFit.Fit, so it prints as NaN instead of a number.
            q += "} R2=" + R2.ToString("N8");
            return q;
        }

        /// <summary>
        /// Mixes Order and then every term in sequence; a null Terms hashes Order alone.
        /// </summary>
        public override Int32 GetHashCode()
        {
            Int32 h = 17;
            h = h * 31 + Order.GetHashCode();
            if (Terms != null)
            {
                for (int i = 0; i < Terms.Length; i++)
                {
                    h = h * 31 + Terms[i].GetHashCode();
                }
            }
            return h;
        }

        public class EqualityComparer : IEqualityComparer<PolyFitEquation>
        {
            /// <summary>
            /// Two equations are equal only when the order, the term count and every term match
            /// exactly, with no tolerance; because NaN never equals itself, a NaN term makes an
            /// equation unequal even to itself. Neither argument nor its Terms may be null.
            /// </summary>
            public bool Equals(PolyFitEquation x, PolyFitEquation y)
            {
                if (x.Order != y.Order)
                {
                    return false;
                }
                if (x.Terms.Length != y.Terms.Length)
                {
                    return false;
                }
                for (int i = 0; i < x.Terms.Length; i++)
                {
                    if (x.Terms[i] != y.Terms[i])
                    {
                        return false;
                    }
                }
                return true;
            }
            public int GetHashCode(PolyFitEquation x)
            {
                return x.GetHashCode();
            }

        }
    }

}
