using System.Collections.Generic;
using LADRlib.Analysis;

namespace LADRlib
{
    public partial class Project
    {
        #region Reference material management

        public SRM.SRM NewSRM()
        {
            return StandardReferenceMaterials.AddNew();
        }

        /// <summary>
        /// Setups, log book entries and calibrations that name a removed RM are left as they are;
        /// validation reports them as missing.
        /// </summary>
        public void RemoveSRMs(List<SRM.SRM> SRMs)
        {
            StandardReferenceMaterials.RemoveSRMs(SRMs);
        }

        #endregion

        #region Quantification Setup names

        /// <summary>
        /// Renames a setup and moves the analysis log entries that use it to the new name, so the
        /// automatic project actions do not drop them as references to an unknown setup. Returns
        /// false, changing nothing, when the setup list refuses the name (empty, or in use).
        /// </summary>
        public bool RenameQS(string OldName, string NewName)
        {
            if (OldName == NewName) { return true; }
            if (!QuantificationSetups.UpdateName(OldName, NewName)) { return false; }
            foreach (AnalysisLogEntry Entry in AnalysisLog.AnalysisList)
            {
                if (Entry.QuantSetupName == OldName) { Entry.QuantSetupName = NewName; }
            }
            return true;
        }

        #endregion
    }
}
