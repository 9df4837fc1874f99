/*
 * Holds down-hole fractionation samples and the project's collection of down-hole models, and
 * finds models by quant setup name, masses, model type and laser parameters. DownHoleFractSample
 * keeps X and Y lists with a normalisation factor, and can copy itself, invert itself and rebuild
 * the unnormalised factors. ProjectDownHoleFractModels owns the model list. Its removal methods
 * first collect matches and then remove them, because changing a List<T> while a foreach walks it
 * throws. For lookups, GetModelValidityPeriodRelativeToLaserTime calls GetModel once per ratio,
 * GetModel takes the first result of the detailed GetModels, and the found validity periods are
 * intersected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.LogBook;

namespace LADRlib.Processing.DownHoleFract
{
    [Serializable()]
    public class DownHoleFractSample
    {
        [System.Xml.Serialization.XmlElement(ElementName = "STP")]
        public MathLib.TimePeriod SourceTimeperiod;

        [System.Xml.Serialization.XmlElement(ElementName = "I")]
        public bool Ignore;

        [System.Xml.Serialization.XmlElement(ElementName = "TO")]
        public double TimeOffset = 0d;

        [System.Xml.Serialization.XmlElement(ElementName = "XS")]
        public List<double> Xs;

        [System.Xml.Serialization.XmlElement(ElementName = "YS")]
        public List<double> Ys;

        /// <summary>
        /// The Ys are stored with this factor divided out, so GetOriginalCalibrationFactors
        /// multiplies it back in: a Y of 0.5 with a factor of 2 gives 1.0.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "NF")]
        public double NormalisationFactor = 1;

        public DownHoleFractSample()
        {
        }

        public DownHoleFractSample(MathLib.TimePeriod _SrcTP, double _TimeOffset, double _NormFactor, List<double> _Xs, List<double> _Ys)
        {
            // Only the time period is cloned; Xs and Ys keep the caller's list references, so
            // later changes the caller makes to those lists show up in this sample.
            this.SourceTimeperiod = _SrcTP.Clone();
            this.TimeOffset = _TimeOffset;
            this.NormalisationFactor = _NormFactor;
            this.Xs = _Xs;
            this.Ys = _Ys;
        }

        public DownHoleFractSample Clone()
        {
            DownHoleFractSample aNew = new DownHoleFractSample();

            // Null members stay null; the lists are copied into new lists so the clone and the
            // original never share them.
            if (this.SourceTimeperiod != null) aNew.SourceTimeperiod = this.SourceTimeperiod.Clone();
            aNew.TimeOffset = this.TimeOffset;
            aNew.NormalisationFactor = this.NormalisationFactor;
            aNew.Ignore = this.Ignore;

            if (this.Xs != null)
            {
                aNew.Xs = new List<double>(this.Xs.Count);
                aNew.Xs.AddRange(this.Xs);
            }

            if (this.Ys != null)
            {
                aNew.Ys = new List<double>(this.Ys.Count);
                aNew.Ys.AddRange(this.Ys);
            }

            return aNew;
        }

        public DownHoleFractSample Invert()
        {
            DownHoleFractSample aNew = new DownHoleFractSample();

            if (this.SourceTimeperiod != null) aNew.SourceTimeperiod = this.SourceTimeperiod.Clone();
            aNew.TimeOffset = this.TimeOffset;
            // Both the factor and every Y are replaced by their reciprocals, so the original
            // factors also invert: factor 2 and Y 0.5 become 0.5 and 2, and 1/(0.5·2) = 2·0.5 = 1.
            // A zero becomes infinity under double division.
            aNew.NormalisationFactor = 1d/this.NormalisationFactor;
            aNew.Ignore = this.Ignore;

            if (this.Xs != null)
            {
                aNew.Xs = new List<double>(this.Xs.Count);
                aNew.Xs.AddRange(this.Xs);
            }

            if (this.Ys != null)
            {
                aNew.Ys = new List<double>(this.Ys.Count);
                foreach(double asD in this.Ys) { aNew.Ys.Add(1d / asD); }
            }

            return aNew;
        }

        public List<double> GetOriginalCalibrationFactors()
        {
            List<double> aRes = new List<double>();
            // A null Ys list yields an empty list rather than null.
            if (Ys == null) { return aRes; }
            foreach (double asD in this.Ys) { aRes.Add(asD * this.NormalisationFactor); }
            return aRes;
        }
    }
    
    [Serializable()]    
    public class ProjectDownHoleFractModels
    {
        public bool ModelsRequireRegeneration;
        public List<DownHoleFractModel> Models = new List<DownHoleFractModel>();

        public ProjectDownHoleFractModels()
        {

        }

        public ProjectDownHoleFractModels Clone()
        {
            ProjectDownHoleFractModels aNew = new ProjectDownHoleFractModels();
            aNew.ModelsRequireRegeneration = this.ModelsRequireRegeneration;
            foreach(DownHoleFractModel aM in this.Models)
            {
                // Each model is copied through its own Clone, so the new collection does not share
                // models with this one.
                aNew.Models.Add(aM.Clone());
            }

            return aNew;
        }

        public void ClearModels(string QSname)
        {
            List<DownHoleFractModel> aToDelete = new List<DownHoleFractModel>();
            foreach(DownHoleFractModel aM in Models)
            {
                // Names are compared case-insensitively and models without a name are skipped. A
                // null QSname argument throws as soon as a named model is reached.
                if (string.IsNullOrEmpty(aM.QSname)) { continue; }
                if(aM.QSname.ToLowerInvariant() == QSname.ToLowerInvariant()) { aToDelete.Add(aM); }
            }

            foreach(DownHoleFractModel aD in aToDelete)
            {
                Models.Remove(aD);
            }
        }

        public void ClearAllModelsForMass(Isotope aMass)
        {
            List<DownHoleFractModel> aToDelete = new List<DownHoleFractModel>();
            foreach (DownHoleFractModel aM in Models)
            {
                // A model is removed when the mass matches either its analyte or its
                // internal-standard mass, compared with Isotope's == operator.
                if(aM.Mass == aMass) { aToDelete.Add(aM); }
                else if(aM.ISMass == aMass) { aToDelete.Add(aM); }
            }

            foreach (DownHoleFractModel aD in aToDelete)
            {
                Models.Remove(aD);

                // Every removed model writes its own warning entry to the system log.
                LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv1_Warning, "Down Hole Model (" + aD.ToString() + ") has been cleared for mass " + aMass.ToString());
            }
        }

        public void ClearAllModels()
        {
            Models.Clear();
        }


        public List<DownHoleFractModel> GetModels(string QSname, QuantificationPurpose QSModelType)
        {
            List<DownHoleFractModel> aRes = new List<DownHoleFractModel>();
            foreach (DownHoleFractModel aM in Models)
            {
                if (string.IsNullOrEmpty(aM.QSname)) { continue; }
                // The non-short-circuit & evaluates both tests, but the result is the same as &&.
                if (aM.QSname.ToLowerInvariant() == QSname.ToLowerInvariant() & aM.QSModelType == QSModelType) { aRes.Add(aM); }
            }


            return aRes;
        }

        public MathLib.TimePeriod GetModelValidityPeriodRelativeToLaserTime(QuantSetup QS, List<IsotopeRatio> Ratios, QuantificationPurpose ModelType, LADRlib.LogBook.LaserParams LaserParams)
        {
            List<double> aStartTimes = new List<double>();
            List<double> aEndTimes = new List<double>();

            foreach (IsotopeRatio aR in Ratios)
            {
                MassRatioResultKey aRKey = new MassRatioResultKey(ModelType, aR.Mass1, aR.Mass2, aR);
                // The mask for each ratio comes from the quant setup, so each ratio can compare
                // laser parameters on different fields.
                LaserParamsMask aMask = QS.GetDownHoleParamsMask(aRKey);

                // Mass1 is used as the analyte mass and Mass2 as the internal standard.
                DownHoleFractModel aM = GetModel(QS.UniqueName, aR.Mass1, aR.Mass2, ModelType, LaserParams, aMask);

                // Ratios with no model or no validity period add nothing, so the result rests only
                // on the models that were found.
                if (aM == null) { continue; }
                MathLib.TimePeriod aVP = aM.GetModelValidityPeriodRelativeToLaserTime(false);
                if (aVP == null) { continue; }
                aStartTimes.Add(aVP.StartTime);
                aEndTimes.Add(aVP.EndTime);                
            }

            if (aStartTimes.Count > 0)
            {
                // The latest start and the earliest end form the intersection: periods (2,30) and
                // (5,25) give (5,25). Periods that do not overlap, such as (2,4) and (6,9), give a
                // start after the end, (6,4).
                return new MathLib.TimePeriod(aStartTimes.Max(), aEndTimes.Min());
            }

            return null;
        }

        public DownHoleFractModel GetModel(string QSname, Isotope aMass, Isotope IS, QuantificationPurpose ModelType, LaserParams LaserParams, LaserParamsMask LaserParamsMask)
        {
            List<DownHoleFractModel> aRes = GetModels(QSname, aMass, IS, ModelType, LaserParams, LaserParamsMask);

            if(aRes.Count <= 0) { return null; }

            // When several models match, the first one in list order is returned.
            return aRes[0];
        }

        public List<DownHoleFractModel> GetModels(string QSname, Isotope aMass, Isotope IS, QuantificationPurpose ModelType, LaserParams LaserParams, LaserParamsMask LaserParamsMask)
        {
            List<DownHoleFractModel> aRes = new List<DownHoleFractModel>();
            foreach (DownHoleFractModel aM in Models)
            {
                // Models missing a name, either mass or laser parameters cannot be compared, so
                // they are skipped before the matching tests.
                if (string.IsNullOrEmpty(aM.QSname)) { continue; }
                if (aM.Mass == null) { continue; }
                if (aM.ISMass == null) { continue; }
                if (aM.LaserParameters == null) { continue; }

                if (aM.QSname.ToLowerInvariant() != QSname.ToLowerInvariant()) { continue; }
                if (aM.Mass != aMass) { continue; }
                if (aM.ISMass != IS) { continue; }
                if (aM.QSModelType != ModelType) { continue; }

                // Laser parameters are compared only on the fields selected by the mask; CompareTo
                // returns true on a match.
                if (!aM.LaserParameters.CompareTo(LaserParams, LaserParamsMask))
                {
                    continue;
                }

                aRes.Add(aM);
            }

            return aRes;
        }
    }
}
