/*
 * Holds a down-hole fractionation correction model: a list of calibration samples, each carrying
 * paired X and Y point lists and an Ignore flag, plus a polynomial TotalFit fitted to the points
 * of all non-ignored samples. Models are built from explicit settings, rejoined from several
 * models, or split into groups, and in each case the samples are cloned. GenerateFit refits the
 * polynomial and also clears the two cached validity periods; UpdateIgnore and Split call it after
 * they change samples. GetPointCount, GetAllXs and GetAllYs share one filter on ignored samples,
 * so their counts agree. Calibration factors come from the samples and can be divided by a fit,
 * and the public fields are written to XML under short element names.
 */
namespace LADRlib.Processing.DownHoleFract
{

    using System;
	using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using LADRlib.Chem;
    using LADRlib.MathLib;
    using LADRlib.LogBook;
    using LADRlib.Analysis;

    /// <summary>
    /// Serializable model whose XML form is driven by the ShouldSerializeX methods: XmlSerializer
    /// calls each one to decide whether its field is written, so null, blank or default-valued
    /// fields are left out of the output.
    /// </summary>
    [Serializable]
	public class DownHoleFractModel : IEquatable<DownHoleFractModel>
	{

        /// <summary>
        /// IsNullOrWhiteSpace already covers null and empty, so a name made only of spaces is not
        /// written.
        /// </summary>
        public bool ShouldSerializeModelName() { return (!string.IsNullOrEmpty(ModelName) & !string.IsNullOrWhiteSpace(ModelName)); }
        [XmlElement(ElementName = "MN")]
        public string ModelName = null;

        public bool ShouldSerializeQSname() { return (!string.IsNullOrEmpty(QSname) & !string.IsNullOrWhiteSpace(QSname)); }
        [XmlElement(ElementName = "QS")]
        public string QSname = null;

        /// <summary>
        /// The enum's default value is treated as "unset" and omitted; on reading it back, the
        /// missing element leaves the field at that same default.
        /// </summary>
        public bool ShouldSerializeQSModelType() { return QSModelType != default(QuantificationPurpose); }
        [XmlElement(ElementName = "QSMT")]
        public QuantificationPurpose QSModelType;

        public bool ShouldSerializeSRMname() { return (!string.IsNullOrEmpty(SRMname) & !string.IsNullOrWhiteSpace(SRMname)); }
        [XmlElement(ElementName = "SRM")]
        public string SRMname = null;

        public bool ShouldSerializeModelType() { return ModelType != default(FractCorrModel); }
        [XmlElement(ElementName = "MT")]
        public FractCorrModel ModelType;

        public bool ShouldSerializeMass() { return Mass != null; }
        [XmlElement(ElementName = "M")]
        public Isotope Mass = null;

        public bool ShouldSerializeISMass() { return ISMass != null; }
        [XmlElement(ElementName = "IS")]
        public Isotope ISMass = null;


        public bool ShouldSerializeCalibrationSamples() { return CalibrationSamples != null; }
        [XmlElement(ElementName = "CS")]
        public List<DownHoleFractSample> CalibrationSamples = null;

        public bool ShouldSerializeTotalFit() { return TotalFit != null; }
        [XmlElement(ElementName = "TF")]
        public PolyFitEquation TotalFit = null;

        /// <summary>
        /// Always written, because there is no ShouldSerialize method, and initialised so that a
        /// model built by the parameterless constructor still has laser parameters.
        /// </summary>
        [XmlElement(ElementName = "LP")]
        public LaserParams LaserParameters = new LaserParams();


        /// <summary>
        /// Compares settings and the fit field by field, and two nulls count as equal.
        /// CalibrationSamples are not compared, so two models with the same settings and fit but
        /// different samples are equal.
        /// </summary>
        public bool Equals(DownHoleFractModel other)
        {
            if (object.ReferenceEquals(this, other)) { return true; }
            if (other == null) { return false; }
            // Each guarded block first handles the cases where exactly one side is null, so the
            // Equals call that follows only runs when both values are non-null.
            if (this.ModelName != null || other.ModelName != null)
            {
                if (this.ModelName == null && other.ModelName != null) { return false; }
                if (this.ModelName != null && other.ModelName == null) { return false; }
                if (!this.ModelName.Equals(other.ModelName)) { return false; }
            }
            if (this.QSname != null || other.QSname != null)
            {
                if (this.QSname == null && other.QSname != null) { return false; }
                if (this.QSname != null && other.QSname == null) { return false; }
                if (!this.QSname.Equals(other.QSname)) { return false; }
            }
            if (this.SRMname != null || other.SRMname != null)
            {
                if (this.SRMname == null && other.SRMname != null) { return false; }
                if (this.SRMname != null && other.SRMname == null) { return false; }
                if (!this.SRMname.Equals(other.SRMname)) { return false; }
            }
            if (!this.QSModelType.Equals(other.QSModelType)) { return false; }
            if (!this.ModelType.Equals(other.ModelType)) { return false; }
            if (this.Mass != null || other.Mass != null)
            {
                if (this.Mass == null && other.Mass != null) { return false; }
                if (this.Mass != null && other.Mass == null) { return false; }
                if (!this.Mass.Equals(other.Mass)) { return false; }
            }
            if (this.ISMass != null || other.ISMass != null)
            {
                if (this.ISMass == null && other.ISMass != null) { return false; }
                if (this.ISMass != null && other.ISMass == null) { return false; }
                if (!this.ISMass.Equals(other.ISMass)) { return false; }
            }
            if (this.LaserParameters != null || other.LaserParameters != null)
            {
                if (this.LaserParameters == null && other.LaserParameters != null) { return false; }
                if (this.LaserParameters != null && other.LaserParameters == null) { return false; }
                if (!this.LaserParameters.Equals(other.LaserParameters)) { return false; }
            }
            if (this.TotalFit != null || other.TotalFit != null)
            {
                if (this.TotalFit == null && other.TotalFit != null) { return false; }
                if (this.TotalFit != null && other.TotalFit == null) { return false; }
                if (!this.TotalFit.Equals(other.TotalFit)) { return false; }
            }

            return true;
        }

        /// <summary>
        /// Requires the exact same runtime type before delegating, so an instance of a subclass
        /// never equals a base instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (object.ReferenceEquals(this, obj)) { return true; }
            if (obj.GetType() != this.GetType()) { return false; }
            return Equals((DownHoleFractModel)obj);
        }

        /// <summary>
        /// Hashes the same fields that Equals compares, and leaves out CalibrationSamples in the
        /// same way, so equal models get equal hashes. Null fields are skipped rather than hashed
        /// as zero.
        /// </summary>
        public override int GetHashCode()
        {
            // The multiply-by-31 chain is expected to overflow on long inputs; unchecked makes it
            // wrap around instead of throwing.
            unchecked
            {
                int hash = 17;
                if (this.ModelName != null) { hash = (hash * 31) + this.ModelName.GetHashCode(); }
                if (this.QSname != null) { hash = (hash * 31) + this.QSname.GetHashCode(); }
                hash = (hash * 31) + this.QSModelType.GetHashCode();
                if (this.SRMname != null) { hash = (hash * 31) + this.SRMname.GetHashCode(); }
                hash = (hash * 31) + this.ModelType.GetHashCode();
                if (this.Mass != null) { hash = (hash * 31) + this.Mass.GetHashCode(); }
                if (this.ISMass != null) { hash = (hash * 31) + this.ISMass.GetHashCode(); }
                if (this.LaserParameters != null) { hash = (hash * 31) + this.LaserParameters.GetHashCode(); }
                if (this.TotalFit != null) { hash = (hash * 31) + this.TotalFit.GetHashCode(); }

                return hash;
            }
        }

        public DownHoleFractModel() { }
        /// <summary>
        /// The name is built as "mass/IS" from the isotopes' string forms. The isotopes and laser
        /// parameters are cloned, so later edits to the caller's objects do not reach this model.
        /// The sample list starts empty.
        /// </summary>
        public DownHoleFractModel(FractCorrModel _ModelType, Isotope _Mass, Isotope _IS, string _SRMname, string _QS, QuantificationPurpose _QSModelType, LaserParams _LaserParams)
        {
            this.ModelName = _Mass.ToString() + "/" + _IS.ToString();
            this.SRMname = _SRMname;
            this.ModelType = _ModelType;
            this.Mass = _Mass.Clone();
            this.ISMass = _IS.Clone();
            this.QSname = _QS;
            this.QSModelType = _QSModelType;
            this.LaserParameters = _LaserParams.Clone();
            this.CalibrationSamples = new List<DownHoleFractSample>();
        }

        /// <summary>
        /// Merges several models back into one: the settings are taken from the first entry (by
        /// reference, not cloned) and the samples of every entry are cloned and concatenated in
        /// list order. ModelName is not set and TotalFit stays null until GenerateFit is called. An
        /// empty list fails at index 0.
        /// </summary>
        public DownHoleFractModel(List<DownHoleFractModel> ListToRejoin)
        {
            this.ModelType = ListToRejoin[0].ModelType;
            this.SRMname = ListToRejoin[0].SRMname;
            this.Mass = ListToRejoin[0].Mass;
            this.ISMass = ListToRejoin[0].ISMass;
            this.QSname = ListToRejoin[0].QSname;
            this.QSModelType = ListToRejoin[0].QSModelType;
            this.LaserParameters = ListToRejoin[0].LaserParameters;
            this.CalibrationSamples = new List<DownHoleFractSample>();
            foreach (DownHoleFractModel FM in ListToRejoin)
            {
                if (FM.CalibrationSamples != null)
                {
                    foreach (DownHoleFractSample FS in FM.CalibrationSamples)
                    {
                        this.CalibrationSamples.Add(FS.Clone());
                    }
                }
            }
            // The consistency check runs after the samples have been copied, so a mismatch throws
            // after that work is done; LaserParameters and TotalFit are not part of the check.
            if (ListToRejoin.Count > 1)
            {
                for (int i = 1; i < ListToRejoin.Count; i++)
                {
                    if (ListToRejoin[i].ModelType != this.ModelType) { throw new Exception("Unable to rejoin list of different models."); }
                    if (ListToRejoin[i].SRMname != this.SRMname) { throw new Exception("Unable to rejoin list of different models."); }
                    if (ListToRejoin[i].Mass != this.Mass) { throw new Exception("Unable to rejoin list of different models."); }
                    if (ListToRejoin[i].ISMass != this.ISMass) { throw new Exception("Unable to rejoin list of different models."); }
                    if (ListToRejoin[i].QSname != this.QSname) { throw new Exception("Unable to rejoin list of different models."); }
                    if (ListToRejoin[i].QSModelType != this.QSModelType) { throw new Exception("Unable to rejoin list of different models."); }
                }
            }
        }

        /// <summary>
        /// Makes a deep copy: the isotopes, laser parameters, each sample and the fit are cloned.
        /// If the name is empty it is first rebuilt as "mass/IS" on this instance as well, so the
        /// source and the copy end up with the same name.
        /// </summary>
        public DownHoleFractModel Clone()
        {
            DownHoleFractModel c = new DownHoleFractModel();
            if (string.IsNullOrEmpty(this.ModelName)) { this.ModelName = this.Mass.ToString() + "/" + this.ISMass.ToString(); }
            c.ModelName = this.ModelName;
            c.ModelType = this.ModelType;
            c.SRMname = this.SRMname;
            if (this.Mass != null) { c.Mass = this.Mass.Clone(); }
            if (this.ISMass != null) { c.ISMass = this.ISMass.Clone(); }
            c.QSname = this.QSname;
            c.QSModelType = this.QSModelType;
            if (this.LaserParameters != null) { c.LaserParameters = this.LaserParameters.Clone(); }
            if (this.CalibrationSamples != null)
            {
                c.CalibrationSamples = new List<DownHoleFractSample>(this.CalibrationSamples.Count);
                foreach (DownHoleFractSample DFS in CalibrationSamples)
                {
                    c.CalibrationSamples.Add(DFS.Clone());
                }
            }
            if (this.TotalFit != null) { c.TotalFit = TotalFit.Clone(); }

            return c;
        }

        /// <summary>
        /// Re-flags only the samples whose source period is in the first list: each one becomes
        /// ignored unless its period is also in the second list. For example, with update {A,B} and
        /// keep {A}, sample A is used, B is ignored and C is untouched. The model is refitted only
        /// if some sample matched.
        /// </summary>
        public void UpdateIgnore(List<TimePeriod> AllSampleTimeperiodsToUpdate, List<TimePeriod> SampleTimeperiodsToNotIgnore)
        {
            bool regenerate = false;
            foreach (DownHoleFractSample DHFS in this.CalibrationSamples)
            {
                if (AllSampleTimeperiodsToUpdate.Contains(DHFS.SourceTimeperiod))
                {
                    DHFS.Ignore = !SampleTimeperiodsToNotIgnore.Contains(DHFS.SourceTimeperiod);
                    regenerate = true;
                }
            }
            if (regenerate) { this.GenerateFit(); }
        }

        /// <summary>
        /// Mean with standard deviation of the per-point factors of the non-ignored samples,
        /// corrected by TotalFit when Corrected is true.
        /// </summary>
        public Value GetTotalCalibrationFactor(bool Corrected)
        {
            return ValueStats.MeanWithStdDev(this.GetAllOriginalCalibrationFactors(Corrected, null));
        }

        /// <summary>
        /// Same as the overload above, but the correction divides by the given fit instead of
        /// TotalFit; a null fit falls back to TotalFit.
        /// </summary>
        public Value GetTotalCalibrationFactor(bool Corrected, PolyFitEquation ExternalCorrectionFit)
        {
            return ValueStats.MeanWithStdDev(this.GetAllOriginalCalibrationFactors(Corrected, ExternalCorrectionFit));
        }

        /// <summary>
        /// Counts X points only. A sample whose Xs and Ys lengths differ throws, so the count can
        /// also be used to size the Y list. Samples with null Xs add nothing.
        /// </summary>
        public int GetPointCount(bool IncludeIgnore)
        {
            if (CalibrationSamples == null) { return 0; }
            int c = 0;
            foreach (DownHoleFractSample DHFS in CalibrationSamples)
            {
                // Reads as "skip only when ignored samples are excluded and this one is ignored";
                // the same filter is used in every point and period accessor below.
                if (!(!IncludeIgnore & DHFS.Ignore))
                {
                    if (DHFS.Xs != null)
                    {
                        if (DHFS.Xs.Count != DHFS.Ys.Count) { throw new Exception("Time and signal normalisaiton has resulted in unbalanced lists."); }
                        c += DHFS.Xs.Count;
                    }
                }
            }
            return c;
        }

        /// <summary>
        /// Spans from the start of the first period to the end of the last, after sorting by
        /// TimePeriod's own ordering. With no qualifying samples it returns a zero-length period at
        /// 0.
        /// </summary>
        public TimePeriod TotalModelSpan(bool IncludeIgnore)
        {
            List<TimePeriod> l = this.GetAllSourceTPs(IncludeIgnore);
            if (l.Count <= 0) { return new TimePeriod(0, 0); }
            l.Sort();
            return new TimePeriod(l[0].StartTime, l[l.Count - 1].EndTime);
        }

        public List<TimePeriod> GetAllSourceTPs(bool IncludeIgnore)
        {
            if (CalibrationSamples == null) { return new List<TimePeriod>(); }
            List<TimePeriod> TPs = new List<TimePeriod>(this.CalibrationSamples.Count);
            foreach (DownHoleFractSample DHFS in this.CalibrationSamples)
            {
                if (!(!IncludeIgnore & DHFS.Ignore))
                {
                    TPs.Add(DHFS.SourceTimeperiod);
                }
            }
            return TPs;
        }

        /// <summary>
        /// Cached results of GetModelValidityPeriodRelativeToLaserTime, one per IncludeIgnore
        /// value. Only GenerateFit resets them, so edits to samples or flags made elsewhere keep
        /// the old value until a refit.
        /// </summary>
        private TimePeriod _CachedModelValidityPeriod = null;
        private TimePeriod _CachedModelValidityPeriod_IncludeIgnore = null;

        /// <summary>
        /// Shifts each sample's source period back by that sample's TimeOffset and takes the
        /// earliest shifted start and the latest shifted end. For example, a period of 100–130 with
        /// an offset of 95 becomes 5–35. An empty result is returned without being cached.
        /// </summary>
        public TimePeriod GetModelValidityPeriodRelativeToLaserTime(bool IncludeIgnore)
        {
            if (!IncludeIgnore & _CachedModelValidityPeriod != null) { return _CachedModelValidityPeriod; }
            if (IncludeIgnore & _CachedModelValidityPeriod_IncludeIgnore != null) { return _CachedModelValidityPeriod_IncludeIgnore; }
            List<double> StartTimes = new List<double>();
            List<double> EndTimes = new List<double>();
            foreach (DownHoleFractSample DHFS in this.CalibrationSamples)
            {
                if (!(!IncludeIgnore & DHFS.Ignore))
                {
                    StartTimes.Add(DHFS.SourceTimeperiod.StartTime - DHFS.TimeOffset);
                    EndTimes.Add(DHFS.SourceTimeperiod.EndTime - DHFS.TimeOffset);
                }
            }
            if (StartTimes.Count <= 0) { return new TimePeriod(0, 0); }
            TimePeriod TP = new TimePeriod(StartTimes.Min(), EndTimes.Max());
            if (IncludeIgnore)
            {
                this._CachedModelValidityPeriod_IncludeIgnore = TP;
            }
            else
            {
                this._CachedModelValidityPeriod = TP;
            }
            return TP;
        }

        /// <summary>
        /// Returns the first sample whose source period equals TP by value, or null if no sample
        /// matches.
        /// </summary>
        public DownHoleFractSample GetSample(TimePeriod TP)
        {
            foreach (DownHoleFractSample DHFS in this.CalibrationSamples)
            {
                if (DHFS.SourceTimeperiod.Equals(TP))
                {
                    return DHFS;
                }
            }
            return null;
        }

        /// <summary>
        /// Concatenates the Xs of the qualifying samples in sample order, so index i lines up with
        /// index i of GetAllYs called with the same flag.
        /// </summary>
        public List<double> GetAllXs(bool IncludeIgnore)
        {
            int c = this.GetPointCount(IncludeIgnore);
            // When the count is zero, an empty list is returned before CalibrationSamples is read,
            // which also covers a null sample list.
            if (c <= 0) { return new List<double>(); }
            List<double> Xs = new List<double>(c);
            foreach (DownHoleFractSample DHFS in this.CalibrationSamples)
            {
                if (!(!IncludeIgnore & DHFS.Ignore))
                {
                    if (DHFS.Xs != null)
                    {
                        Xs.AddRange(DHFS.Xs);
                    }
                }
            }
            return Xs;
        }

        public List<double> GetAllYs(bool IncludeIgnore)
        {
            int c = this.GetPointCount(IncludeIgnore);
            if (c <= 0) { return new List<double>(); }
            List<double> Ys = new List<double>(c);
            foreach (DownHoleFractSample DHFS in this.CalibrationSamples)
            {
                if (!(!IncludeIgnore & DHFS.Ignore))
                {
                    if (DHFS.Ys != null)
                    {
                        Ys.AddRange(DHFS.Ys);
                    }
                }
            }
            return Ys;
        }

        /// <summary>
        /// Pairs Xs and Ys by index and then sorts the pairs by X. Because GetPointCount has
        /// already checked that the lengths match, indexing Ys with the X count is in range.
        /// </summary>
        public List<Tuple<double, double>> GetAllXYsInXOrder(bool IncludeIgnore)
        {
            List<double> Xs = this.GetAllXs(IncludeIgnore);
            List<double> Ys = this.GetAllYs(IncludeIgnore);
            List<Tuple<double, double>> XYs = new List<Tuple<double, double>>();
            for (int i = 0; i < Xs.Count; i++)
            {
                XYs.Add(new Tuple<double, double>(Xs[i], Ys[i]));
            }
            XYs.Sort((x, y) => x.Item1.CompareTo(y.Item1));
            return XYs;
        }

        /// <summary>
        /// Ignored samples are always skipped here, whatever the caller wants. With Correct set,
        /// each sample's original factor is divided by the fit evaluated at that point's X; for
        /// example, a factor of 0.9 at an X where the fit gives 1.2 becomes 0.75.
        /// </summary>
        public List<double> GetAllOriginalCalibrationFactors(bool Correct, PolyFitEquation ExternalCorrectionFit)
        {
            int c = this.GetPointCount(false);
            if (c <= 0) { return new List<double>(); }
            List<double> c_facts = new List<double>(c);
            PolyFitEquation use_pfe;
            // When no external fit is given, the model's own fit is built on demand. If that build
            // fails, use_pfe stays null and the factors are returned uncorrected even when Correct
            // is true.
            if (ExternalCorrectionFit != null) { use_pfe = ExternalCorrectionFit; }
            else
            {
                if (this.TotalFit == null) { this.GenerateFit(); }
                use_pfe = this.TotalFit;
            }
            foreach (DownHoleFractSample DHFS in this.CalibrationSamples)
            {
                if (DHFS.Ignore) { continue; }
                if (DHFS.Ys != null)
                {
                    List<double> orig = DHFS.GetOriginalCalibrationFactors();
                    // Each factor is paired with an X by index, so GetOriginalCalibrationFactors
                    // must return one value per X.
                    List<double> orig_xs = DHFS.Xs;
                    for (int i=0; i<orig.Count; i++)
                    {
                        double v = orig[i];
                        if (Correct && use_pfe != null)
                        {
                            double fit_val = use_pfe.Compute(orig_xs[i]);
                            v = v / fit_val;
                        }
                        c_facts.Add(v);
                    }
                }
            }
            return c_facts;
        }

        /// <summary>
        /// Rebuilds TotalFit from all non-ignored points and returns whether a usable fit exists.
        /// It clears the validity-period caches first, because a change in sample flags can change
        /// those periods.
        /// </summary>
        public bool GenerateFit()
        {
            _CachedModelValidityPeriod = null;
            _CachedModelValidityPeriod_IncludeIgnore = null;

            List<double> Xs = this.GetAllXs(false);
            List<double> Ys = this.GetAllYs(false);

            // Cleared before the switch, so a model type not listed here, or too few points,
            // leaves the model with no fit rather than a stale one.
            this.TotalFit = null;
            switch (this.ModelType)
            {
                case FractCorrModel.MiddleNormLinear:
                    // A polynomial of degree n needs at least n+1 points. For example,
                    // MiddleNormPoly2 with only 2 points produces no fit, and GenerateFit returns
                    // false.
                    if (Xs.Count < 2) { break; }
                    this.TotalFit = MathLib.PolyFit.Fit(Xs.ToArray(), Ys.ToArray(), 1);
                    break;
                case FractCorrModel.MiddleNormPoly2:
                    if (Xs.Count < 3) { break; }
                    this.TotalFit = MathLib.PolyFit.Fit(Xs.ToArray(), Ys.ToArray(), 2);
                    break;
                case FractCorrModel.MiddleNormPoly3:
                    if (Xs.Count < 4) { break; }
                    this.TotalFit = MathLib.PolyFit.Fit(Xs.ToArray(), Ys.ToArray(), 3);
                    break;
            }
            // A fit with any NaN or infinite coefficient is discarded, which makes it count as a
            // failed fit.
            if (this.TotalFit != null)
            {
                for (int i = 0; i < this.TotalFit.Terms.Length; i++)
                {
                    if (double.IsNaN(this.TotalFit.Terms[i]) || double.IsInfinity(this.TotalFit.Terms[i]))
                    {
                        this.TotalFit = null;
                        break;
                    }
                }
            }

            return this.TotalFit != null;
        }

        /// <summary>
        /// Builds one model per group, named "name (i/count)", holding clones of the samples whose
        /// source period is in that group. A sample can land in several groups or in none. Each
        /// part is refitted on its own, but only when the source has a sample list.
        /// </summary>
        public List<DownHoleFractModel> Split(List<List<TimePeriod>> Groups)
        {
            List<DownHoleFractModel> Models = new List<DownHoleFractModel>();
            int GCount = Groups.Count;
            int i = 0;
            foreach (List<TimePeriod> TPl in Groups)
            {
                i++;
                DownHoleFractModel DHFM = new DownHoleFractModel();
                DHFM.ModelName = this.ModelName + " (" + i.ToString() + "/" +  GCount.ToString() + ")";
                DHFM.ModelType = this.ModelType;
                DHFM.SRMname = this.SRMname;
                DHFM.Mass = this.Mass.Clone();
                DHFM.ISMass = this.ISMass.Clone();
                DHFM.QSname = this.QSname;
                DHFM.QSModelType = this.QSModelType;
                if (this.LaserParameters != null) { DHFM.LaserParameters = this.LaserParameters.Clone(); }
                if (this.CalibrationSamples != null)
                {
                    DHFM.CalibrationSamples = new List<DownHoleFractSample>();
                    foreach (DownHoleFractSample DHFS in this.CalibrationSamples)
                    {
                        if (TPl.Contains(DHFS.SourceTimeperiod))
                        {
                            DHFM.CalibrationSamples.Add(DHFS.Clone());
                        }
                    }
                    DHFM.GenerateFit();
                }
                Models.Add(DHFM);
            }
            return Models;
        }

        /// <summary>
        /// Produces a comma-joined summary; optional parts that are null are left out, but the QS
        /// and SRM labels are always present, even when their names are null.
        /// </summary>
        public override string ToString()
        {
            List<string> Descs = new List<string>();
            Descs.Add("QS: " + this.QSname);
            Descs.Add("SRM: " + this.SRMname);
            Descs.Add("Type: " + this.QSModelType.ToString());
            Descs.Add("Curve: " + this.ModelType.ToString());
            if (this.Mass != null) { Descs.Add("Mass: " + this.Mass.ToString()); }
            if (this.ISMass != null) { Descs.Add("IS: " + this.ISMass.ToString()); }
            if (this.LaserParameters != null) { Descs.Add(this.LaserParameters.ToString()); }
            if (this.TotalFit != null) { Descs.Add("Fit: " + this.TotalFit.ToString()); }
            return string.Join(", ", Descs.ToArray());
        }
    }
}
