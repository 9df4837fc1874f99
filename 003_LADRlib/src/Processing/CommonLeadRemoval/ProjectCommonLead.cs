using System.Collections.Generic;

namespace LADRlib.Processing.CommonLeadRemoval
{
    [System.Serializable()]
    public class ProjectCommonLead
    {
        /// <summary>
        /// Holds at most one entry per QS name when filled only through SetCommonLeadRemoved,
        /// because that method drops earlier entries for the same name before adding.
        /// </summary>
        public List<CPbRemovalHistoryObject> CPbRemovalHistory = new List<CPbRemovalHistoryObject>();
        public ProjectCommonLead() { }

        /// <summary>
        /// Deep copy: each history entry and its options are cloned, so editing the copy leaves
        /// this project's history untouched.
        /// </summary>
        public ProjectCommonLead Clone()
        {
            ProjectCommonLead ret = new ProjectCommonLead();
            foreach (CPbRemovalHistoryObject o in this.CPbRemovalHistory)
            {
                ret.CPbRemovalHistory.Add(o.Clone());
            }
            return ret;
        }
        
        public void Clear()
        {
            this.CPbRemovalHistory.Clear();
        }

        public void Clear(Analysis.QuantSetup aQS)
        {
            Clear(aQS.UniqueName);
        }

        /// <summary>
        /// Matches are gathered first and removed afterwards, because removing from a List while a
        /// foreach walks it throws.
        /// </summary>
        public void Clear(string QSname)
        {
            List<CPbRemovalHistoryObject> toRemove = new List<CPbRemovalHistoryObject>();
            foreach (CPbRemovalHistoryObject CPbObject in this.CPbRemovalHistory)
            {
                if (CPbObject.QSname == QSname)
                {
                    toRemove.Add(CPbObject);
                }
            }
            foreach (CPbRemovalHistoryObject CPbObject in toRemove)
            {
                this.CPbRemovalHistory.Remove(CPbObject);
            }
        }

        /// <summary>
        /// True when the options last recorded for this QuantSetup equal its current CommonLead
        /// options.
        /// </summary>
        public bool CheckCommonLeadRemoval(Analysis.QuantSetup aQS)
        {
            return CheckCommonLeadRemoval(aQS.UniqueName, aQS.UPbDatingOptions.CommonLead);
        }

        public bool CheckCommonLeadRemoval(string QSname, CommonLeadOptions Options)
        {
            // Only the first entry with a matching name is compared; later duplicates are never
            // looked at.
            foreach (CPbRemovalHistoryObject CPbObject in this.CPbRemovalHistory)
            {
                if (CPbObject.QSname == QSname)
                {
                    return CPbObject.CPbOptions.Equals(Options);
                    //We need the return in here in case we have more than one Set for the sample, we only want to check the last one.
                }
            }
            // With no history for the name, only default options count as matching, so a QS that
            // never had lead removed agrees with blank settings.
            CommonLeadOptions blank = new CommonLeadOptions();
            return blank.Equals(Options);
        }

        /// <summary>
        /// Each name appears once, in order of first appearance in the history.
        /// </summary>
        public List<string> GetListOfQSsWithCommonLeadRemoved()
        {
            List<string> ret = new List<string>();
            foreach (CPbRemovalHistoryObject CPbObject in this.CPbRemovalHistory)
            {
                if (!ret.Contains(CPbObject.QSname))
                {
                    ret.Add(CPbObject.QSname);
                }
            }
            return ret;
        }

        /// <summary>
        /// Tests whether any CommonLeadOptions for a given dating run has been removed.
        /// </summary>
        /// <param name="aQS">The QuantSetup in guestion.</param>
        /// <returns>true if any set of CommonLeadOptions was removed.</returns>
        public bool AnyCommonLeadRemoved(Analysis.QuantSetup aQS)
        {
            // An entry holding default options means no lead correction was applied, so such
            // entries are not counted.
            CommonLeadOptions blank = new CommonLeadOptions();
            foreach (CPbRemovalHistoryObject CPbObject in this.CPbRemovalHistory)
            {
                if ((CPbObject.QSname.Equals(aQS.UniqueName)) && !(CPbObject.CPbOptions.Equals(blank)))
                {
                    return true;
                }
            }
            return false;
        }

        public bool AnyCommonLeadRemoved()
        {
            CommonLeadOptions blank = new CommonLeadOptions();
            foreach (CPbRemovalHistoryObject CPbObject in this.CPbRemovalHistory)
            {
                if (!(CPbObject.CPbOptions.Equals(blank)))
                {
                    return true;
                }
            }
            return false;
        }

        public void SetCommonLeadRemoved(Analysis.QuantSetup aQS)
        {
            SetCommonLeadRemoved(aQS.UniqueName, aQS.UPbDatingOptions.CommonLead);
        }

        /// <summary>
        /// Options are cloned before storing, so later edits to the caller's options cannot change
        /// the recorded history.
        /// </summary>
        public void SetCommonLeadRemoved(string QSname, CommonLeadOptions Options)
        {
            //We need to remove all duplicates because otherwise the result of the runs further down the line of this Quant Preparation could be dependant on which is chosen... So just overwrite them.
            for (int i = this.CPbRemovalHistory.Count - 1; i >= 0; i--)
            {
                if (this.CPbRemovalHistory[i].QSname == QSname)
                {
                    this.CPbRemovalHistory.RemoveAt(i);
                }
            }
            this.CPbRemovalHistory.Add(new CPbRemovalHistoryObject(QSname, Options.Clone()));
        }
    }

    /// <summary>
    /// An object that associates a QuantSetup with a set of CommonLeadOptions the Common Lead of it has been removed with.
    /// </summary>
    [System.Serializable()]
    public class CPbRemovalHistoryObject
    {
        public string QSname = "";
        public CommonLeadOptions CPbOptions = new CommonLeadOptions();

        public CPbRemovalHistoryObject() {}

        public CPbRemovalHistoryObject(string _QSname, CommonLeadOptions _CPbOptions)
        {
            this.QSname = _QSname;
            this.CPbOptions = _CPbOptions;
        }

        /// <summary>
        /// A null CPbOptions on the source leaves the copy holding fresh default options, not null.
        /// </summary>
        public CPbRemovalHistoryObject Clone()
        {
            CPbRemovalHistoryObject ret = new CPbRemovalHistoryObject();
            ret.QSname = this.QSname;
            if (this.CPbOptions != null)
            {
                ret.CPbOptions = this.CPbOptions.Clone();
            }
            return ret;
        }
    }
}
