/*
 * Wraps one of several fitted curve kinds behind a single tag, TypeOfEquation, so callers can
 * evaluate, copy and scale a fit without knowing its kind. Each constructor sets the tag and the
 * one matching member, and Compute, Clone and ScaleInPlace then switch on the tag and forward to
 * that member. Setting the tag and the member by hand must keep them in step, because dispatch
 * reads only the member named by the tag.
 */
using System;

namespace LADRlib.MathLib
{
    [Serializable]
    public class Equation
    {
        // Possible equation types
        public EquationType TypeOfEquation;

        // Equation pointers, only one should be valid at any given time
        public PolyFitEquation PolyEqn;
        public ExponentialFitEquation ExpEqn;
        public GaussianFitEquation GausEqn;
        /// <summary>
        /// A discontinuous member holds Equation entries of its own, so Compute, Clone and
        /// ScaleInPlace can recurse through nested equations.
        /// </summary>
        public DiscontinuousEquation DiscEqn;

        /// <summary>
        /// The member named by the tag must be non-null, or the call throws NullReferenceException;
        /// an invalid equation returns NaN instead, so invalid fits carry through later arithmetic
        /// as NaN.
        /// </summary>
        public double Compute(double x)
        {
            switch (TypeOfEquation)
            {
                case EquationType.Invalid:
                    return Double.NaN;
                case EquationType.Poly:
                    return PolyEqn.Compute(x);
                case EquationType.Exponential:
                    return ExpEqn.Compute(x);
                case EquationType.Gaussian:
                    return GausEqn.Compute(x);
                case EquationType.Discontinuous:
                    return DiscEqn.Compute(x);
                default:
                    throw new Exception("Unsupported equation type.");
            }
        }

        public Equation()
        {
            return;
        }

        public bool IsInvalid()
        {
            return (TypeOfEquation == EquationType.Invalid);
        }

        /// <summary>
        /// Clears every member as well as the tag, so no stale fit stays reachable after
        /// invalidation.
        /// </summary>
        public void MakeInvalid()
        {
            TypeOfEquation = EquationType.Invalid;
            PolyEqn = null;
            ExpEqn = null;
            GausEqn = null;
            DiscEqn = null;
        }

        /// <summary>
        /// Builds a constant: a zero-order polynomial whose single term is Value, so
        /// Equation(5.0).Compute(100) gives 5.
        /// </summary>
        public Equation(double Value)
        {
            TypeOfEquation = EquationType.Poly;
            PolyEqn = new PolyFitEquation(new double[] { Value }, 0);
        }

        public Equation(PolyFitEquation _Poly)
        {
            TypeOfEquation = EquationType.Poly;
            PolyEqn = _Poly;
        }

        public Equation(ExponentialFitEquation _Exp)
        {
            TypeOfEquation = EquationType.Exponential;
            ExpEqn = _Exp;
        }

        public Equation(GaussianFitEquation _Gaus)
        {
            TypeOfEquation = EquationType.Gaussian;
            GausEqn = _Gaus;
        }

        public Equation(DiscontinuousEquation _Disc)
        {
            TypeOfEquation = EquationType.Discontinuous;
            DiscEqn = _Disc;
        }

        /// <summary>
        /// Deep copy that goes through each member's own Clone.
        /// </summary>
        public Equation Clone()
        {
            // Invalid is rebuilt through the fitting constructor, which for that tag sets only the
            // tag; the other kinds clone their member, so scaling the copy leaves this instance
            // unchanged.
            switch (TypeOfEquation)
            {
                case EquationType.Invalid:
                    return new Equation(EquationType.Invalid, null, null, null);
                case EquationType.Poly:
                    return new Equation(PolyEqn.Clone());
                case EquationType.Exponential:
                    return new Equation(ExpEqn.Clone());
                case EquationType.Gaussian:
                    return new Equation(GausEqn.Clone());
                case EquationType.Discontinuous:
                    return new Equation(DiscEqn.Clone());
                default:
                    throw new Exception("Unsupported equation type.");
            }
        }

        /// <summary>
        /// FitParams is read only for Poly, where it must be a boxed int giving the order (a boxed
        /// long or double throws InvalidCastException); Gaussian and Exponential ignore it.
        /// </summary>
        public Equation(EquationType _Type, object FitParams, Double[] Xs, Double[] Ys)
        {
            switch (_Type)
            {
                case EquationType.Invalid:
                    {
                        TypeOfEquation = EquationType.Invalid;
                        break;
                    }
                case EquationType.Poly:
                    {
                        int PolyOrder = (int)FitParams;
                        TypeOfEquation = EquationType.Poly;
                        // When its input checks fail, PolyFit.Fit returns a zero-valued constant
                        // instead of throwing.
                        PolyEqn = PolyFit.Fit(Xs, Ys, PolyOrder);
                        break;
                    }
                case EquationType.Gaussian:
                    {
                        TypeOfEquation = EquationType.Gaussian;
                        GausEqn = GaussianFit.Fit(Xs, Ys);
                        break;
                    }
                case EquationType.Exponential:
                    {
                        TypeOfEquation = EquationType.Exponential;
                        ExpEqn = ExponentialFit.Fit(Xs, Ys);
                        break;
                    }
                case EquationType.Discontinuous:
                    {
                        TypeOfEquation = EquationType.Discontinuous;
                        double[] BreakPoints = (double[])FitParams;
                        DiscEqn = new DiscontinuousEquation();
                        throw new Exception("Not implemented.");
                    }
                default:
                    {
                        throw new Exception("Unsupported equation type.");
                    }
            }
        }

        /// <summary>
        /// Poly scales every term and Exponential scales only A, and either way Compute's result is
        /// multiplied by ScalingFactor; Discontinuous scales each of its pieces.
        /// </summary>
        public void ScaleInPlace(double ScalingFactor)
        {
            switch (TypeOfEquation)
            {
                case EquationType.Poly:
                    {
                        PolyEqn.ScaleInPlace(ScalingFactor);
                        break;
                    }
                case EquationType.Gaussian:
                    {
                        GausEqn.ScaleInPlace(ScalingFactor);
                        break;
                    }
                case EquationType.Exponential:
                    {
                        ExpEqn.ScaleInPlace(ScalingFactor);
                        break;
                    }
                case EquationType.Discontinuous:
                    {
                        DiscEqn.ScaleInPlace(ScalingFactor);
                        break;
                    }
                default:
                    {
                        throw new Exception("Unsupported equation type.");
                    }
                // Invalid is matched even though it comes after default, because C# picks a switch
                // section by its label, not its position.
                case EquationType.Invalid:
                    break;

            }
        }
    }
}
