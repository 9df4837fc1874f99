using System.IO;
using System.Linq;
using System.Xml.Serialization;
using LADRlib.Data;
using LADRlib.DataIO;

namespace LADRlib
{
    public partial class Project
    {
        #region Cloning

        private static XmlSerializer _CloningSerializer;
        private static readonly object CloningSerializerLockingObject = new object();

        /// <summary>
        /// One serializer for every clone; building one is slow and it is safe to share.
        /// </summary>
        private static XmlSerializer CloningSerializer
        {
            get
            {
                lock (CloningSerializerLockingObject)
                {
                    if (_CloningSerializer == null)
                    {
                        _CloningSerializer = new XmlSerializer(typeof(Project));
                    }
                    return _CloningSerializer;
                }
            }
        }

        /// <summary>
        /// A copy of the parts the Mask selects, made through the same XML the project is saved
        /// as, so the copy saves exactly as this project does. Parts the mask leaves out take
        /// their defaults. Of the values that are not saved, only the working profile and the
        /// action log are carried over (both by reference).
        /// </summary>
        public Project MaskClone()
        {
            Project Result;
            using (MemoryStream ms = new MemoryStream())
            {
                CloningSerializer.Serialize(ms, this);
                ms.Position = 0;
                Result = (Project)CloningSerializer.Deserialize(ms);
            }
            Result.Mask = this.Mask.Clone();
            Result.CurrentWorkingProfile = this.CurrentWorkingProfile;
            Result.ProjectActionLog = this.ProjectActionLog;
            Result.ProjectData.NewDataLoaded();
            Result.SetAllEphemeralValues();
            return Result;
        }

        /// <summary>
        /// Deep copy of everything that is saved, data included; editing the copy never changes
        /// this project. The data and ancillary data are copied point by point rather than
        /// through XML: written as text, a double does not always read back to the same bits
        /// (Mono writes some with one digit too few), and the copy must save as this project does.
        /// </summary>
        public Project Clone()
        {
            ProjectMask PreviousMask = this.Mask;
            Project Result;
            try
            {
                this.Mask = new ProjectMask();
                this.Mask.Data = false;
                this.Mask.AncillaryData = false;
                Result = MaskClone();
            }
            finally
            {
                this.Mask = PreviousMask;
            }
            Result.Mask = PreviousMask.Clone();
            Result.ProjectData = this.ProjectData.Clone();
            Result.AncillaryData = new AncillaryDataSet() { Data = this.AncillaryData.Data.Select(L => L.Clone()).ToList() };
            Result.OriginalDataFilesModified = this.OriginalDataFilesModified;
            return Result;
        }

        /// <summary>
        /// Copy of everything except the raw data: the data set, the ancillary data and the
        /// original data files are shared with this project, not copied. For forms that edit the
        /// setup of a project but leave its data alone.
        /// </summary>
        public Project LightClone()
        {
            ProjectMask PreviousMask = this.Mask;
            Project Result;
            try
            {
                this.Mask = new ProjectMask();
                this.Mask.SetForLightClone();
                Result = MaskClone();
            }
            finally
            {
                this.Mask = PreviousMask;
            }
            Result.Mask = PreviousMask.Clone();
            Result.ProjectData = this.ProjectData;
            Result.AncillaryData = this.AncillaryData;
            Result.OriginalDataFiles = this.OriginalDataFiles;
            Result.OriginalDataFilesModified = this.OriginalDataFilesModified;
            Result.SumData = this.SumData;
            Result.SumDataCleanedUp = this.SumDataCleanedUp;
            return Result;
        }

        #endregion

        #region Derived values

        /// <summary>
        /// Sets the values that are not saved but follow from saved ones (the effective names of
        /// stoichiometric compounds and the formulas the quant setups report).
        /// </summary>
        public void SetAllEphemeralValues()
        {
            QuantificationSetups.SetAllStoichEffectiveNames();
        }

        /// <summary>
        /// Drops every value cached from the data and the setup (data statistics, background and
        /// calibration curves, log-book look-ups, normalised data and the temporary data sets), so
        /// the next request works them out afresh.
        /// </summary>
        public void ClearAllCachedValues()
        {
            ProjectData.ClearCachedValues();
            Backgrounds.ClearCache();
            Calibrations.ClearCache();
            LogBookLedger.ClearCaches();
            NormDataCache.ClearCache_NormalisedData();
            NormDataStatsCache.ClearCache_NormalisedDataStats();
            ClearTemporaryDataSets();
        }

        #endregion

        #region Hybrid serialization

        /// <summary>
        /// For the DIRHY1 layout: the mass data is written to files of its own, so it is left out
        /// of the project XML until CancelHybridSerialization.
        /// </summary>
        public void SetHybridSerialization()
        {
            foreach (DataList DL in ProjectData.Masses)
            {
                DL.UseHybridSerialization = true;
            }
        }

        public void CancelHybridSerialization()
        {
            foreach (DataList DL in ProjectData.Masses)
            {
                DL.UseHybridSerialization = false;
            }
        }

        /// <summary>
        /// Rough size in bytes of this project as XML, for save progress: the data points and the
        /// source files (written base64) make up nearly all of it.
        /// </summary>
        public long EstimateSerializationSizeXML()
        {
            const long BytesPerDataPoint = 200;
            const long BytesForTheRest = 1024 * 1024;
            long Size = BytesForTheRest;
            foreach (DataList DL in ProjectData.Masses)
            {
                if (DL.MassData != null)
                    Size += DL.MassData.Count * BytesPerDataPoint;
            }
            foreach (DataFile DF in OriginalDataFiles)
            {
                Size += DF.FileContentsLength * 4 / 3;
            }
            return Size;
        }

        #endregion
    }
}
