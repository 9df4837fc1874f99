/*
 * Computes a sample element concentration from element and internal-standard signal ratios, scaled
 * by a standard reference material's known concentrations. One Longerich instance holds one
 * sweep's inputs and its result. It can write itself as a CSV header and row, and it omits
 * zero-valued fields from XML. LongerichCollator stamps each sweep with the shared concentrations
 * and calls Compute on it. It also accumulates every sweep into Mean with Sum and turns that total
 * into an average with Norm. Its list-based Collate averages a set of sweeps into a fresh,
 * uncomputed instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LADRlib.Analysis.QuantComputations
{
    /// <summary>
    /// Algorithims and data structures for performing quantification calculations in the 
    /// method of Longerich
    /// </summary>
    [Serializable]
    public class Longerich
    {
        /// <summary>
        /// Sweep number copied from the data point by LongerichCollator.Add. It is left out of both
        /// CSV lines and is not touched by Sum or Norm, so the collator's Mean keeps 0 here.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "PSN")]
        public Int64 REF_ProjectSweepNumber;
        /// <summary>
        /// The reference time point
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "RDT")]
        public Double REF_TimePoint;


        //These get calculated as:
        //IN_STD_CalCurve = SElTa/SIsTa

        /// <summary>
        /// CPS of standard A element (IN_STD_CalCurve = SElTa/SIsTa)
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "SEC")]
        public Double IN_STD_EL_Signal;
        /// <summary>
        /// Denominator of the calibration curve when Compute has to derive it. A zero value here,
        /// while IN_STD_CalCurve is also 0, makes Compute throw.
        /// </summary>
        [ System.Xml.Serialization.XmlElement(ElementName = "SIC")]
        public Double IN_STD_IS_Signal;
        /// <summary>
        /// The ratio of the standard element CPS to the standard internal standard CPS.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "SCC")]
        public Double IN_STD_CalCurve;

        /// <summary>
        /// Sample A signal CPS
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "IEC")]
        public Double IN_SAM_EL_Signal;
        /// <summary>
        /// Sample B signal CPS
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "IIC")]
        public Double IN_SAM_IS_Signal;
        /// <summary>
        /// Sample element-to-internal-standard signal ratio. A value of 0 means "not supplied":
        /// Compute then derives it from the two sample signals and stores it back here.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "ISR")]
        public Double IN_SAM_Ratio;
        

        /// <summary>
        /// The weight percent of element in the solid for the standard.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "TEN")]
        public Double IN_STD_EL_Concentration;
        /// <summary>
        /// The concentration of the internal standard in the standard
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "TIN")]
        public Double IN_STD_IS_Concentration;
        /// <summary>
        /// The concentration of the internal standard in the sample
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "IIN")]
        public Double IN_SAM_IS_Concentration;

        /// <summary>
        /// Result written by Compute and also returned by it. Until Compute runs it stays 0, so XML
        /// output omits it.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "OEN")]
        public Double OUT_SAM_EL_Concentration;

        /// <summary>
        /// Divides the sample ratio in Compute, so the default of 1.0 leaves the ratio unchanged
        /// and 0 is rejected. Its ShouldSerialize method compares against 1.0 rather than 0 to
        /// match this default.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "IDH")]
        public Double IN_SAM_DownHoleFactor=1.0;
        

        /// <summary>
        /// Parameterless constructor so XmlSerializer can create instances; field initialisers
        /// still set the downhole factor to 1.0.
        /// </summary>
        public Longerich()
        {

        }

        /// <summary>
        /// Column names for ToString's CSV row. The two lists must keep the same order and count
        /// (twelve), or values land under the wrong headings.
        /// </summary>
        public string ToHeaderString()
        {
            List<String> headerValues = new List<string>();

            headerValues.Add("REF_TimePoint");
            headerValues.Add("IN_STD_EL_Signal");
            headerValues.Add("IN_STD_IS_Signal");
            headerValues.Add("IN_STD_CalCurve");
            headerValues.Add("IN_SAM_EL_Signal");
            headerValues.Add("IN_SAM_IS_Signal");
            headerValues.Add("IN_SAM_IS_Ratio");
            headerValues.Add("IN_STD_EL_Concentration");
            headerValues.Add("IN_STD_IS_Concentration");
            headerValues.Add("OUT_SAM_EL_Concentration");
            headerValues.Add("SAM_EL_IS_DownHoleCorrectionFactor");
            headerValues.Add("STD_Yield");

            return string.Join(",", headerValues.ToArray());
        }

        /// <summary>
        /// Uses the invariant culture so decimals always use '.', which keeps the ',' separators
        /// unambiguous whatever the machine locale.
        /// </summary>
        public override string ToString()
        {
            List<String> outputValues = new List<string>();

            outputValues.Add(REF_TimePoint.ToString(CultureInfo.InvariantCulture));
            outputValues.Add(IN_STD_EL_Signal.ToString(CultureInfo.InvariantCulture));
            outputValues.Add(IN_STD_IS_Signal.ToString(CultureInfo.InvariantCulture));
            outputValues.Add(IN_STD_CalCurve.ToString(CultureInfo.InvariantCulture));
            outputValues.Add(IN_SAM_EL_Signal.ToString(CultureInfo.InvariantCulture));
            outputValues.Add(IN_SAM_IS_Signal.ToString(CultureInfo.InvariantCulture));
            outputValues.Add(IN_SAM_Ratio.ToString(CultureInfo.InvariantCulture));
            outputValues.Add(IN_STD_EL_Concentration.ToString(CultureInfo.InvariantCulture));
            outputValues.Add(IN_STD_IS_Concentration.ToString(CultureInfo.InvariantCulture));
            outputValues.Add(OUT_SAM_EL_Concentration.ToString(CultureInfo.InvariantCulture));
            outputValues.Add(IN_SAM_DownHoleFactor.ToString(CultureInfo.InvariantCulture));
            // The yield is not stored; it is recomputed from the current standard fields each time
            // a row is written.
            outputValues.Add(STD_Yield().ToString(CultureInfo.InvariantCulture));

            return string.Join(",", outputValues.ToArray());
        }

        /// <summary>
        /// XmlSerializer calls ShouldSerialize{Member} methods and skips members that return false.
        /// Zero fields are therefore left out, and on reading they get their default 0 back, so the
        /// value survives the round trip.
        /// </summary>
        public bool ShouldSerializeREF_ProjectSweepNumber()
        {
            return REF_ProjectSweepNumber != 0;
        }

        public Boolean ShouldSerializeREF_TimePoint()
        {
            return REF_TimePoint != 0;
        }

        public Boolean ShouldSerializeIN_STD_EL_CountRate()
        {
            return IN_STD_EL_Signal != 0;
        }

        public Boolean ShouldSerializeIN_STD_IS_CountRate()
        {
            return IN_STD_IS_Signal != 0;
        }

        public Boolean ShouldSerializeIN_STD_CalCurve()
        {
            return IN_STD_CalCurve != 0;
        }

        /// <summary>
        /// Omits the downhole factor only when it equals its 1.0 default, which deserialisation
        /// restores.
        /// </summary>
        public Boolean ShouldSerializeIN_SAM_DownHoleFactor()
        {
            return IN_SAM_DownHoleFactor != 1.0;
        }

        public Boolean ShouldSerializeIN_SAM_EL_CountRate()
        {
            return IN_SAM_EL_Signal != 0;
        }

        public Boolean ShouldSerializeIN_SAM_IS_CountRate()
        {
            return IN_SAM_IS_Signal != 0;
        }

        public Boolean ShouldSerializeIN_SAM_Ratio()
        {
            return IN_SAM_Ratio != 0;
        }

        public Boolean ShouldSerializeIN_STD_EL_Concentration()
        {
            return IN_STD_EL_Concentration != 0;
        }

        public Boolean ShouldSerializeIN_STD_IS_Concentration()
        {
            return IN_STD_IS_Concentration != 0;
        }

        public Boolean ShouldSerializeIN_SAM_IS_Concentration()
        {
            return IN_SAM_IS_Concentration != 0;
        }

        public Boolean ShouldSerializeOUT_SAM_EL_Concentration()
        {
            return OUT_SAM_EL_Concentration != 0;
        }

        /// <summary>
        /// Compute the result.
        /// </summary>
        /// <returns></returns>
        public Double Compute()
        {
            // Derives the sample ratio only when none was supplied. Because the result is stored
            // back into the field, later calls reuse it even if the signals change.
            if (IN_SAM_Ratio == 0)
            {
                if (IN_SAM_IS_Signal == 0)
                    throw new Exception("IN_SAM_IS_Signal cannot be 0.");
                IN_SAM_Ratio = IN_SAM_EL_Signal / IN_SAM_IS_Signal;
            }

            // Same lazy derivation for the calibration curve, e.g. standard signals 300 and 100
            // give 3.
            if (IN_STD_CalCurve == 0)
            {
                if(IN_STD_IS_Signal==0)
                    throw new Exception("IN_STD_IS_Signal cannot be 0.");
                IN_STD_CalCurve = IN_STD_EL_Signal / IN_STD_IS_Signal;
            }

            // Checked again after derivation because a zero standard element signal yields a zero
            // curve, which would make the final division by CC divide by zero.
            if (IN_STD_CalCurve == 0)
                throw new Exception("STD_IS_Concentration cannot be 0.");
            // IN_SAM_IS_Concentration is not checked; a value of 0 gives a result of 0 rather than
            // an exception.
            if (IN_STD_IS_Concentration == 0)
                throw new Exception("STD_IS_Concentration cannot be 0.");
            if (IN_SAM_DownHoleFactor == 0)
                throw new Exception("IN_SAM_DownHoleFactor cannot be 0.");
            if (IN_STD_EL_Concentration == 0)
                throw new Exception("IN_STD_EL_Concentration cannot be 0.");


            // Result = SamISConc * (SamRatio / DownHole) / (CalCurve * StdISConc / StdELConc).
            // Example: sample ratio 2, downhole 1, sample IS conc 6 gives 12; curve 3, std IS conc
            // 10, std EL conc 5 gives CC 6; result 12 / 6 = 2.
            double STD_CalCurve = IN_STD_CalCurve;
            double CalibrationFactor_BA = IN_STD_IS_Concentration / IN_STD_EL_Concentration;
            double SAM_Ratio = IN_SAM_Ratio;
            double SAM_Correconc = SAM_Ratio / IN_SAM_DownHoleFactor;
            double SAM_Conc = (IN_SAM_IS_Concentration * SAM_Correconc);

            double CC = STD_CalCurve * CalibrationFactor_BA;

            // The result is stored as well as returned, so ToString and the collator's sums see
            // it.
            OUT_SAM_EL_Concentration = SAM_Conc / CC;
            return OUT_SAM_EL_Concentration;
        }

        /// <summary>
        /// Computes an expected yield of concentration in the sample per CPS of the standard element.
        /// </summary>
        /// <returns></returns>
        public double STD_Yield()
        {
            // Same product as CC in Compute, but with no zero checks. A zero standard element
            // concentration gives an infinite or NaN value under double division instead of an
            // exception.
            double CalibrationFactor_BA = IN_STD_IS_Concentration / IN_STD_EL_Concentration;
            return IN_STD_CalCurve * CalibrationFactor_BA;
        }

        /// <summary>
        /// Adds a sample to the overall sample.
        /// </summary>
        /// <param name="aValue"></param>
        public void Sum(Longerich aValue)
        {
            // Adds every numeric field except the sweep number, including the downhole factor and
            // the output. Norm divides the same set, so Sum then Norm(n) yields a field-by-field
            // mean.
            this.IN_SAM_DownHoleFactor += aValue.IN_SAM_DownHoleFactor;
            this.IN_STD_EL_Signal += aValue.IN_STD_EL_Signal;
            this.IN_STD_IS_Signal += aValue.IN_STD_IS_Signal;
            this.IN_SAM_Ratio += aValue.IN_SAM_Ratio;
            this.IN_STD_CalCurve += aValue.IN_STD_CalCurve;
            this.REF_TimePoint += aValue.REF_TimePoint;
            this.IN_SAM_EL_Signal += aValue.IN_SAM_EL_Signal;
            this.IN_SAM_IS_Signal += aValue.IN_SAM_IS_Signal;
            
            this.IN_STD_EL_Concentration += aValue.IN_STD_EL_Concentration;
            this.IN_STD_IS_Concentration += aValue.IN_STD_IS_Concentration;
            this.IN_SAM_IS_Concentration += aValue.IN_SAM_IS_Concentration;
            this.OUT_SAM_EL_Concentration += aValue.OUT_SAM_EL_Concentration;
        }

        public void Norm(double Factor)
        {
            // Divides all the fields that Sum adds. A Factor of 0 gives infinities or NaN under
            // double division rather than an exception.
            this.IN_SAM_DownHoleFactor /= Factor;
            this.IN_STD_EL_Signal /= Factor;
            this.IN_STD_IS_Signal /= Factor;
            this.IN_SAM_Ratio /= Factor;
            this.IN_STD_CalCurve /= Factor;
            this.REF_TimePoint /= Factor;
            this.IN_SAM_EL_Signal /= Factor;
            this.IN_SAM_IS_Signal /= Factor;
            this.IN_STD_EL_Concentration /= Factor;
            this.IN_STD_IS_Concentration /= Factor;
            this.IN_SAM_IS_Concentration /= Factor;
            this.OUT_SAM_EL_Concentration /= Factor;
        }
    }



    /// <summary>
    /// Allows you to add Longerich instances and compute an average as you  go along.
    /// </summary>
    public class LongerichCollator
    {
        /// <summary>
        /// True if any of the SRM CPS values are negative.
        /// </summary>
        public Boolean AnyCalibrationCurveValuesNegative;

        /// <summary>
        /// Template holding the three concentrations given to the constructor; Add copies them into
        /// every new sweep.
        /// </summary>
        Longerich BaseObject;
        /// <summary>
        /// The mean Longerich for the calclutions.
        /// </summary>
        public Longerich Mean;
        /// <summary>
        /// The computations for each sweep.
        /// </summary>
        public List<Longerich> IndividualSweeps;

        /// <summary>
        /// EstimatedLength only presizes the sweep list. The three compositions become the standard
        /// element, standard internal-standard and sample internal-standard concentrations used for
        /// every sweep.
        /// </summary>
        public LongerichCollator(int EstimatedLength, Double SRM_Mass_Comp, Double SRM_IS_Comp, Double InternalStandardComposition)
        {
            Mean = new Longerich();
            // Mean is a running total, so its downhole factor must start at 0 rather than the 1.0
            // default. Otherwise the averaged factor would be (1 + sum) / n, e.g. (1 + 1 + 1) / 2
            // = 1.5 for two sweeps of 1.0.
            Mean.IN_SAM_DownHoleFactor = 0;
            

            IndividualSweeps = new List<Longerich>(EstimatedLength);
            BaseObject = new Longerich();
            BaseObject.IN_STD_EL_Concentration = SRM_Mass_Comp;
            BaseObject.IN_STD_IS_Concentration = SRM_IS_Comp;
            BaseObject.IN_SAM_IS_Concentration = InternalStandardComposition;
        }

        /// <summary>
        /// Builds one sweep from a normalised data point and the calibration value for it, computes
        /// its concentration, then folds it into Mean and keeps it in IndividualSweeps.
        /// </summary>
        public void Add(LADRlib.Data.NormDataPoint NormDP, double CalCurveValue)
        {
            Longerich moa = new Longerich();
            
            moa.IN_STD_EL_Concentration =  BaseObject.IN_STD_EL_Concentration;
            moa.IN_STD_IS_Concentration = BaseObject.IN_STD_IS_Concentration;
            moa.IN_SAM_IS_Concentration = BaseObject.IN_SAM_IS_Concentration;

            moa.REF_ProjectSweepNumber = NormDP.ProjectSweepNumber;
            moa.REF_TimePoint =  NormDP.TimePoint; 
            // The full terms of TermA and TermB become the sample element and internal-standard
            // signals, which Compute uses only if RatioCPS is 0.
            moa.IN_SAM_EL_Signal = NormDP.TermA.GetFullTerm(); 
            moa.IN_SAM_IS_Signal = NormDP.TermB.GetFullTerm(); 
            
            moa.IN_SAM_Ratio = NormDP.RatioCPS; 
            moa.IN_SAM_DownHoleFactor = NormDP.DownHoleCorrection; 
            moa.IN_STD_CalCurve = CalCurveValue; 

            // Flags zero as well as negative curve values. The flag is set but never cleared, so
            // it reports on every sweep added since construction.
            if (CalCurveValue <= 0)
                this.AnyCalibrationCurveValuesNegative = true;

            // The standard signals are never set here, so a CalCurveValue of 0 makes Compute
            // throw. When Compute throws, Mean and IndividualSweeps are left unchanged because
            // they are updated only afterwards.
            moa.Compute();
            
            Mean.Sum(moa);
            IndividualSweeps.Add(moa);
        }

        /// <summary>
        /// Divides all the values by the number of sweeps added by Add.
        /// </summary>
        public void Collate()
        {
            // Turns Mean's running total into an average over the sweeps added. It must be called
            // once, after the last Add: a second call divides again, and with no sweeps it yields
            // NaN.
            Mean.Norm(IndividualSweeps.Count);
        }

        /// <summary>
        /// Averages the given sweeps into a new instance without using or changing Mean. Sweeps
        /// with a zero sample internal-standard signal are skipped.
        /// </summary>
        public Longerich Collate(List<Longerich> ValuesBySweep)
        {
            Double STD_tmr = 0;
            Double SEC = 0;
            Double SIC = 0;
            Double SCC = 0;
            Double IEC = 0;
            Double IIC = 0;
            Double ISR = 0;
            Double TEN = 0;
            Double TIN = 0;
            Double IIN = 0;
            Double OEN = 0;
            Double DH = 0;
            UInt64 count = 0;
            foreach (Longerich Ln in ValuesBySweep)
            {
                // Skipped entries add nothing and are not counted, so they do not dilute the
                // averages.
                if (Ln.IN_SAM_IS_Signal == 0)
                    //Skip this entry
                    continue;
                count++;
                ISR += Ln.IN_SAM_Ratio;
                DH += Ln.IN_SAM_DownHoleFactor;
                SEC += Ln.IN_STD_EL_Signal;
                SIC += Ln.IN_STD_IS_Signal;
                SCC += Ln.IN_STD_CalCurve;
                STD_tmr +=  Ln.REF_TimePoint;
                IEC += Ln.IN_SAM_EL_Signal;
                IIC += Ln.IN_SAM_IS_Signal;
                
                
                
                TEN += Ln.IN_STD_EL_Concentration;
                TIN += Ln.IN_STD_IS_Concentration;
                IIN += Ln.IN_SAM_IS_Concentration;
                
                OEN += Ln.OUT_SAM_EL_Concentration;

                
            }
            // count is converted to double for the divisions. If every entry was skipped, count is
            // 0 and each average becomes NaN (0 / 0).
            Longerich moa = new Longerich();
            moa.REF_TimePoint = STD_tmr / count;
            moa.IN_SAM_Ratio = ISR / count;
            // When both standard signal sums are positive, the averaged signals are kept and
            // IN_STD_CalCurve stays 0, so a later Compute rebuilds the curve from the averaged
            // signals. Otherwise the averaged curve values are used directly.
            if (SEC > 0d && SIC > 0d)
            {
                moa.IN_STD_EL_Signal = SEC / count;
                moa.IN_STD_IS_Signal = SIC / count;
            }
            else
            {
                moa.IN_STD_CalCurve = SCC / count;
            }
            // The returned object is not computed: its output is the mean of the per-sweep
            // outputs, and its sweep number stays 0.
            moa.IN_SAM_DownHoleFactor = DH / count;
            moa.IN_SAM_EL_Signal = IEC / count;
            moa.IN_SAM_IS_Signal = IIC / count;
            
            
            
            moa.IN_STD_EL_Concentration = TEN / count;
            moa.IN_STD_IS_Concentration = TIN / count;
            moa.IN_SAM_IS_Concentration = IIN / count;
           
            moa.OUT_SAM_EL_Concentration = OEN / count;
           
            return moa;

        }
    }

}
