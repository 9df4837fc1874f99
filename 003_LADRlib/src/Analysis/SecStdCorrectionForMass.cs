/*
 * Two serializable records of secondary-standard corrections: SecStdCorrectionForMass holds one
 * isotope's overall correction factor, two uncertainties and a list of SecStdCorrectionSummary
 * entries, each giving one standard's name, measurement count, factor and uncertainty.
 */
using System.Collections.Generic;
using LADRlib.MathLib;
using LADRlib.Chem;

namespace LADRlib.Analysis
{
    [System.Serializable]
    public class SecStdCorrectionSummary
    {
        public int NumMeasures;
        public string SSRM = "";
        /// <summary>
        /// Starts at 1.0 until a computed factor is assigned.
        /// </summary>
        public double Correction = 1.0;
        public Error Uncertainty;

        public SecStdCorrectionSummary()
        {
            //Nothing
        }
    }

    [System.Serializable]
    public class SecStdCorrectionForMass
    {
        public Isotope Mass;
        public double Correction;
        public Error UncertaintySecSRM1;
        public Error UncertaintySecSRM2;
        public List<SecStdCorrectionSummary> PerStandardSummary;

        public SecStdCorrectionForMass(Isotope _Mass, double _Correction)
        {
            Mass = _Mass;
            Correction = _Correction;
            PerStandardSummary = new List<SecStdCorrectionSummary>();
        }

        public int GetTotalNumberOfMeasurements()
        {
            int N = 0;
            // A null summary list counts as zero measurements.
            if (PerStandardSummary != null)
            {
                foreach (SecStdCorrectionSummary s in PerStandardSummary)
                {
                    N += s.NumMeasures;
                }
            }
            return N;
        }

        /// <summary>
        /// The new list is separate, but it holds the same summary objects, and Mass is shared, so
        /// editing either affects both copies.
        /// </summary>
        public SecStdCorrectionForMass SoftClone()
        {
            return new SecStdCorrectionForMass(Mass, Correction)
            {
                UncertaintySecSRM1 = UncertaintySecSRM1,
                UncertaintySecSRM2 = UncertaintySecSRM2,
                PerStandardSummary = new List<SecStdCorrectionSummary>(PerStandardSummary)
            };
        }
    }
}
