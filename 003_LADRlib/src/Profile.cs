using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using LADRlib.Analysis;
using LADRlib.DataIO;
using LADRlib.InterferenceTable;
using LADRlib.LogBook;
using LADRlib.Plotting;
using LADRlib.SRM;
using LADRlib.Util;

namespace LADRlib
{
    /// <summary>
    /// The user's settings and libraries that are carried from project to project: options,
    /// reference materials, quantification setups, timing templates, plot appearance, the
    /// interference table and mass mappings. New projects take their defaults from it. Saved as
    /// XML (.pfl) by ProfileManager; the parts written are chosen by Mask.
    /// </summary>
    [Serializable()]
    public class Profile
    {
        [XmlIgnore]
        public ProfileMask Mask = new ProfileMask();

        public Security Pass = new Security();

        /// <summary>
        /// A fresh GUID is made for every instance; a loaded profile replaces it with the saved one.
        /// </summary>
        public string GUID = System.Guid.NewGuid().ToString();

        public ModularOptions Options = new ModularOptions(ModularOptionsUse.Profile);

        public ProjectSRMs StandardReferenceMaterials = new ProjectSRMs();

        public ProjectQuantSetups QuantificationSetups = new ProjectQuantSetups();

        public ProjectTimingTemplates TimingTemplates = new ProjectTimingTemplates();

        public MassColouration MassPlottingParams = new MassColouration();

        public ProjectInterferenceTable InterferenceTable = new ProjectInterferenceTable();

        public ProfileMassMapping MassMappings = new ProfileMassMapping();

        /// <summary>
        /// The log book and laser log file formats new projects expect; the log book forms set
        /// them to the last format the user chose.
        /// </summary>
        public LogBookFormatType DefaultLogBookType = LogBookFormatType.Universal;
        public LaserLogFileFormat DefaultLaserLogFileType = LaserLogFileFormat.Geostar_CSV_v1;

        #region Two-way serialization

        public bool ShouldSerializeOptions()
        { return Mask.Options; }

        public bool ShouldSerializeStandardReferenceMaterials()
        { return Mask.SRMs; }

        public bool ShouldSerializeQuantificationSetups()
        { return Mask.QuantSetups; }

        public bool ShouldSerializeTimingTemplates()
        { return Mask.TimingTemplates; }

        public bool ShouldSerializeMassPlottingParams()
        { return Mask.PlotAppearance; }

        public bool ShouldSerializeInterferenceTable()
        { return Mask.Interferences; }

        public bool ShouldSerializeMassMappings()
        { return Mask.MassMappings; }

        #endregion

        /// <summary>
        /// Deep copy: edits to the copy never reach this profile. The GUID is kept, so the copy is
        /// the same profile.
        /// </summary>
        public Profile Clone()
        {
            Profile Result = new Profile();
            Result.Mask = this.Mask.Clone();
            Result.Pass = this.Pass.Clone();
            Result.GUID = this.GUID;
            Result.Options = this.Options.Clone();
            Result.StandardReferenceMaterials = this.StandardReferenceMaterials.Clone();
            Result.QuantificationSetups = this.QuantificationSetups.Clone();
            Result.TimingTemplates = this.TimingTemplates.Clone();
            Result.MassPlottingParams = this.MassPlottingParams.Clone();
            Result.InterferenceTable = this.InterferenceTable.Clone();
            Result.MassMappings = this.MassMappings.Clone();
            Result.DefaultLogBookType = this.DefaultLogBookType;
            Result.DefaultLaserLogFileType = this.DefaultLaserLogFileType;
            return Result;
        }

        #region Quantification Setup management

        /// <summary>
        /// A new setup for the masses of the given project, added under a unique name.
        /// </summary>
        public QuantSetup NewQS(Project WorkingProject)
        {
            QuantSetup QS = new QuantSetup("New QS", this, WorkingProject, WorkingProject.ProjectData.ListOfMasses, WorkingProject.GetDefaultIS());
            QuantificationSetups.LazyAdd(QS);
            return QS;
        }

        /// <summary>
        /// Adds the setup itself (callers pass a clone); a name already in use gets a suffix.
        /// </summary>
        public void AddQSToProfile(QuantSetup QS)
        {
            QuantificationSetups.LazyAdd(QS);
        }

        public void RemoveQSes(List<QuantSetup> QSs)
        {
            if (QSs == null) { return; }
            foreach (QuantSetup q in QSs)
            {
                QuantificationSetups.RemoveQS(q.UniqueName);
            }
        }

        /// <summary>
        /// A profile holds no data, so the only masses a setup can fail on are its own: every
        /// unit must have a valid mass.
        /// </summary>
        public bool IsQuantSetupCompatible(QuantSetup QS, out bool MassesIncompatible)
        {
            MassesIncompatible = false;
            if (QS == null) { return false; }
            foreach (QuantSetupUnit Unit in QS.QuantSetups)
            {
                if (Unit.Mass == null || !Unit.Mass.IsValid())
                {
                    MassesIncompatible = true;
                    return false;
                }
            }
            return true;
        }

        public bool IsQuantSetupCompatible(QuantSetup QS)
        {
            return IsQuantSetupCompatible(QS, out bool MassesIncompatible);
        }

        public bool AreQuantSetupsCompatible(List<QuantSetup> QSs)
        {
            foreach (QuantSetup QS in QSs)
            {
                if (!IsQuantSetupCompatible(QS)) { return false; }
            }
            return true;
        }

        #endregion

        #region Reference material and timing template management

        public SRM.SRM NewSRM()
        {
            return StandardReferenceMaterials.AddNew();
        }

        public void RemoveSRMs(List<SRM.SRM> SRMs)
        {
            StandardReferenceMaterials.RemoveSRMs(SRMs);
        }

        public void RemoveTTs(List<TimingTemplate> TTs)
        {
            if (TTs == null) { return; }
            foreach (TimingTemplate t in TTs)
            {
                TimingTemplates.RemoveTemplate(t.UniqueName);
            }
        }

        #endregion
    }
}
