/*
 * Holds one or more sample types, with the first entry read as the master type. A null or empty
 * list is replaced on first read by a list holding only Unknown, so even getters and Clone can
 * change the stored list. SetType holds the combination rules: standard types keep compatible
 * neighbours, Unknown and Background clear the rest, and an existing Map entry is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace LADRlib.LogBook
{
    [Serializable]
    public class SampleTypeList
    {
        public List<SampleType> SampleTypes = null;

        public SampleTypeList()
        {
            SampleTypes = new List<SampleType>();
        }

        /// <summary>
        /// Not written to XML; only SampleTypes is stored, and the master is its first entry.
        /// Setting the master goes through SetType, so a value already in the list stays where it
        /// is. With [CalibrationStandard, SecondaryReferenceMaterial], setting
        /// SecondaryReferenceMaterial leaves CalibrationStandard as master.
        /// </summary>
        [XmlIgnore]
        public SampleType MasterSampleType
        {
            get
            {
                if (this.IsEmpty()) InitList();
                return this.SampleTypes[0];
            }
            set
            {
                if (this.IsEmpty()) InitList();
                this.SetType(value);
            }
        }

        public bool IsLockedAtAnalysisLogReview()
        {
            return this.IsA(SampleType.CalibrationStandard) || this.IsA(SampleType.SecondaryReferenceMaterial);
        }

        public bool IsAnUnknownForQuant()
        {
            return (this.IsA(SampleType.Unknown) || this.IsA(SampleType.Map));
        }

        public bool IsAStandard()
        {
            return (this.IsA(SampleType.CalibrationStandard) || this.IsA(SampleType.SecondaryReferenceMaterial) || this.IsA(SampleType.InterferenceStandard));
        }

        public bool IsA(List<SampleType> DesiredTypes)
        {
            if (DesiredTypes == null) return false;
            foreach (SampleType DesiredType in DesiredTypes) if (IsA(DesiredType)) return true;
            return false;
        }

        public bool IsA(SampleType DesiredType)
        {
            if (this.IsEmpty()) InitList();
            return this.SampleTypes.Contains(DesiredType);
        }

        /// <summary>
        /// Does nothing when only one type is left, so this method never empties the list. Removing
        /// the first entry makes the next one the master.
        /// </summary>
        public void RemoveType(SampleType OldType)
        {
            if (this.SampleTypes.Count > 1) this.SampleTypes.Remove(OldType);
        }

        /// <summary>
        /// Applies each new type through SetType in the given order, so later types can clear
        /// earlier ones. An empty input ends as [Unknown].
        /// </summary>
        public void SetTypes(List<SampleType> NewTypes)
        {
            SampleTypes.Clear();

            foreach (SampleType addType in NewTypes) SetType(addType);

            if (SampleTypes.Count <= 0) SampleTypes.Add(SampleType.Unknown);
        }

        public void SetType(SampleType NewType)
        {
            if (this.IsEmpty())
            {
                SampleTypes.Add(NewType);
                return;
            }

            //If list already contains this type, nothing to do...
            if (this.SampleTypes.Contains(NewType)) return;

            //Check to see if we need to take other types off, or leave them on.
            List<SampleType> ConditionalAdds = new List<SampleType>();
            // Types in ConditionalRemovals are put back ahead of NewType and those in
            // ConditionalAdds after it, which decides the master. For example, [Unknown] plus
            // InterferenceStandard gives [InterferenceStandard, Unknown], and
            // [CalibrationStandard] plus SecondaryReferenceMaterial gives [CalibrationStandard,
            // SecondaryReferenceMaterial].
            List<SampleType> ConditionalRemovals = new List<SampleType>();

            // An existing Map is kept whatever is added, so [CalibrationStandard, Map] plus
            // Unknown becomes [Unknown, Map].
            if ((NewType != SampleType.Map) && (this.IsA(SampleType.Map))) ConditionalAdds.Add(SampleType.Map);

            switch (NewType)
            {
                case SampleType.Map:
                    SampleTypes.Add(NewType);
                    break;
                // Calibration becomes master and keeps any secondary and interference types after
                // it; anything else except Map, such as Unknown, is dropped.
                case SampleType.CalibrationStandard:
                    if (this.IsA(SampleType.SecondaryReferenceMaterial)) ConditionalAdds.Add(SampleType.SecondaryReferenceMaterial);
                    if (this.IsA(SampleType.InterferenceStandard)) ConditionalAdds.Add(SampleType.InterferenceStandard);
                    SampleTypes.Clear();
                    SampleTypes.Add(NewType);
                    break;
                case SampleType.SecondaryReferenceMaterial:
                    if (this.IsA(SampleType.InterferenceStandard)) ConditionalAdds.Add(SampleType.InterferenceStandard);
                    if (this.IsA(SampleType.CalibrationStandard)) ConditionalRemovals.Add(SampleType.CalibrationStandard);
                    SampleTypes.Clear();
                    SampleTypes.AddRange(ConditionalRemovals);
                    SampleTypes.Add(NewType);
                    break;
                case SampleType.InterferenceStandard:
                    if (this.IsA(SampleType.Unknown)) ConditionalAdds.Add(SampleType.Unknown);
                    if (this.IsA(SampleType.SecondaryReferenceMaterial)) ConditionalAdds.Add(SampleType.SecondaryReferenceMaterial);
                    if (this.IsA(SampleType.CalibrationStandard)) ConditionalRemovals.Add(SampleType.CalibrationStandard);
                    SampleTypes.Clear();
                    SampleTypes.AddRange(ConditionalRemovals);
                    SampleTypes.Add(NewType);
                    break;
                case SampleType.Unknown:
                    SampleTypes.Clear();
                    SampleTypes.Add(NewType);
                    break;
                case SampleType.Background:
                    SampleTypes.Clear();
                    SampleTypes.Add(NewType);
                    break;
            }

            SampleTypes.AddRange(ConditionalAdds);

            // Drops any repeated type, keeping each type's first position.
            List<SampleType> finalSampleTypes = new List<SampleType>();
            foreach (SampleType s in SampleTypes) { if (!finalSampleTypes.Contains(s)) { finalSampleTypes.Add(s); } }
            SampleTypes.Clear();
            SampleTypes.AddRange(finalSampleTypes);
        }

        private bool IsEmpty()
        {
            if (SampleTypes == null) return true;
            if (SampleTypes.Count <= 0) return true;
            return false;
        }

        private void InitList()
        {
            this.SampleTypes = new List<SampleType>();
            this.SampleTypes.Add(SampleType.Unknown);
        }

        /// <summary>
        /// Resets this list to [Unknown] first if it is empty, then copies the entries into a new
        /// list, so the copy never shares the list object.
        /// </summary>
        public SampleTypeList Clone()
        {
            if (this.IsEmpty()) InitList();

            SampleTypeList NewList = new SampleTypeList();
            NewList.SampleTypes.AddRange(this.SampleTypes);
            return NewList;
        }
    }
}
