/*
 * Holds a list of QuantifiedRatio entries with two correction switches and a laser parameter mask,
 * serialized by XmlSerializer under short element names. Lookups scan the list in order and also
 * match a ratio stored the other way round, answering with a flipped copy. Validate runs each
 * entry's own Validate and adds a warning for each repeated ratio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.Misc;
using LADRlib.SRM;

namespace LADRlib.Analysis
{
    [Serializable]
    public class QuantifiedRatios
    {
        [XmlElement(ElementName = "ASS")]
        public bool ApplySecondaryStandardCorrections;
        [XmlElement(ElementName = "ADH")]
        public bool ApplyDownHoleCorrections;

        public bool ShouldSerializeRatios() { return (this.Ratios.Count > 0); }
        public bool ShouldSerializeApplySecondaryStandardCorrections() { return (this.ApplySecondaryStandardCorrections); }
        public bool ShouldSerializeApplyDownHoleCorrections() { return (this.ApplyDownHoleCorrections); }
        /// <summary>
        /// The mask is left out when it equals a new mask built with LaserParamsMaskMatching.None,
        /// which is also the field's default, so an omitted mask reads back as that same default.
        /// </summary>
        public bool ShouldSerializeLaserParamsMask() { return(!this.LaserParamsMask.Equals(new LaserParamsMask(LaserParamsMaskMatching.None))); }

        [XmlElement(ElementName = "R")]
        public List<QuantifiedRatio> Ratios = new List<QuantifiedRatio>();
        [XmlElement(ElementName = "LPM")]
        public LaserParamsMask LaserParamsMask = new LaserParamsMask(LaserParamsMaskMatching.None);

        public QuantifiedRatios()
        {
        }

        /// <summary>
        /// Every entry is cloned and the mask comes from LaserParamsMask.Clone, so the copy shares
        /// no QuantifiedRatio objects with the source.
        /// </summary>
        public QuantifiedRatios Clone()
        {
            QuantifiedRatios Result = new QuantifiedRatios();
            Result.ApplySecondaryStandardCorrections = this.ApplySecondaryStandardCorrections;
            Result.ApplyDownHoleCorrections = this.ApplyDownHoleCorrections;
            Result.LaserParamsMask = this.LaserParamsMask.Clone();
            foreach (QuantifiedRatio aRatio in this.Ratios)
            {
                Result.Ratios.Add(aRatio.Clone());
            }
            return Result;
        }

        /// <summary>
        /// Returns clones in list order with repeats kept, so callers can change them without
        /// touching the stored ratios.
        /// </summary>
        public List<IsotopeRatio> GetAllMassRatios()
        {
            List<IsotopeRatio> Result = new List<IsotopeRatio>();

            foreach (QuantifiedRatio qr in this.Ratios)
            {
                Result.Add(qr.MassRatio.Clone());
            }

            return Result;
        }

        /// <summary>
        /// Both conditions must hold: the collection-wide switch is on, and at least one entry has
        /// a model other than None. An empty list gives false.
        /// </summary>
        public bool AnyDownHoleForQuantRatios()
        {
            if (!ApplyDownHoleCorrections) return (false);
            foreach (QuantifiedRatio qr in this.Ratios)
            {
                if (qr.DownHoleModel != LADRlib.Processing.DownHoleFract.FractCorrModel.None) return (true);
            }
            return (false);
        }

        /// <summary>
        /// The first matching entry in list order wins, and for each entry the stored direction is
        /// tried before the reversed one. A direct hit returns the stored instance, so edits to it
        /// reach the collection. If a/b is stored and b/a is asked for, the result is a new flipped
        /// copy whose Description ends in " (Flipped)".
        /// </summary>
        public QuantifiedRatio GetRatio(IsotopeRatio TargetRatio)
        {
            foreach (QuantifiedRatio aQuantRatio in this.Ratios)
            {
                if (aQuantRatio.MassRatio.Equals(TargetRatio)) return (aQuantRatio);
                if (aQuantRatio.MassRatio.Flip().Equals(TargetRatio)) return (aQuantRatio.Flip());
            }
            return (null);
        }

        /// <summary>
        /// This is the same search by result key; the reversed key comes from a flipped copy, and a
        /// fresh flipped copy is built for the return.
        /// </summary>
        public QuantifiedRatio GetRatio(MassRatioResultKey TargetRatioResultKey)
        {
            foreach (QuantifiedRatio aQuantRatio in this.Ratios)
            {
                if (aQuantRatio.GetRatioResultKey().Equals(TargetRatioResultKey)) return (aQuantRatio);
                if (aQuantRatio.Flip().GetRatioResultKey().Equals(TargetRatioResultKey)) return (aQuantRatio.Flip());
            }
            return (null);
        }

        /// <summary>
        /// Every entry is validated even after one reports an Error, so all messages are gathered.
        /// The result is the highest value across entries and duplicate warnings. An empty list
        /// returns a Warning without further checks.
        /// </summary>
        public ValidationResult Validate(Profile WorkingProfile, LADRlib.Project WorkingProject, out String HelpfulMessage)
        {
            HelpfulMessage = null;
            List<String> MessageStrings = new List<string>();
            ValidationResult Result = ValidationResult.OK;

            if (this.Ratios.Count == 0)
            {
                HelpfulMessage = "No quantified ratios present.";
                return (ValidationResult.Warning);
            }

            List<IsotopeRatio> AllRatios = new List<IsotopeRatio>();

            foreach (QuantifiedRatio QR in this.Ratios)
            {
                String ThisHelpfulMessage;
                ValidationResult TestResult = QR.Validate(WorkingProfile, WorkingProject, out ThisHelpfulMessage);
                // Blank or whitespace-only entry messages are dropped, so the joined text has no
                // empty lines.
                if (!String.IsNullOrEmpty(ThisHelpfulMessage) & !String.IsNullOrWhiteSpace(ThisHelpfulMessage)) MessageStrings.Add(ThisHelpfulMessage);
                if (TestResult > Result) Result = TestResult;

                // List.Contains uses the ratio's equality, so three equal ratios give two
                // duplicate warnings, one for each repeat after the first.
                if (AllRatios.Contains(QR.MassRatio))
                {
                    TestResult = ValidationResult.Warning;
                    MessageStrings.Add("Duplicated ratio " + QR.MassRatio.MassRatioString + ".");
                    if (TestResult > Result) Result = TestResult;
                }
                else
                {
                    AllRatios.Add(QR.MassRatio);
                }
            }

            HelpfulMessage = String.Join(Environment.NewLine, MessageStrings).Trim();
            return (Result);
        }
    }
}
