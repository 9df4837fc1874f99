/*
 * Keeps a list of tuning events, each recording when a tune ran, against which project, of what
 * type, over how many samples and with what summary. The history's ToString treats the last list
 * item as the newest and prints from there back to the first. Clone copies the history item by
 * item, and the typed Clear removes only events of one tuning type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace LADRlib.Analysis
{
    /// <summary>
    /// History of tuning events.
    /// </summary>
    [Serializable()]
    public class AASTuneHistory
    {
        #region Data Members
        /// <summary>
        /// Public and set here, so a new history starts empty rather than null; Clone still guards
        /// against a null list, which a caller or deserialisation could assign.
        /// </summary>
        public List<AASTuneHistoryItem> TuneHistory = new List<AASTuneHistoryItem>();

        #endregion

        #region Constructor
        public AASTuneHistory()
        {
        }

        public AASTuneHistory Clone()
        {
            // Builds a new history and adds a clone of each item, so editing the copy's items
            // leaves this history untouched; a null list gives an empty copy.
            AASTuneHistory R = new AASTuneHistory();
            if (this.TuneHistory != null)
            {
                foreach (AASTuneHistoryItem I in this.TuneHistory)
                {
                    R.TuneHistory.Add(I.Clone());
                }
            }

            return R;
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();

            // Walks from the last item to the first, so output is in reverse list order. The
            // separator check uses the first list item, which prints last, so entries are split by
            // a blank line (two newlines) with none trailing; an empty list never reaches First
            // and gives an empty string.
            for (int i = this.TuneHistory.Count - 1; i >= 0; i--)
            {
                AASTuneHistoryItem I = this.TuneHistory[i];
                SB.Append(I.ToString());

                if (I != this.TuneHistory.First<AASTuneHistoryItem>())
                {
                    SB.Append(System.Environment.NewLine);
                    SB.Append(System.Environment.NewLine);
                }
            }

            return SB.ToString();
        }

    
        /// <summary>
        /// Clear all history
        /// </summary>
        public void Clear()
        {
            this.TuneHistory.Clear();
        }

        /// <summary>
        /// Clear any tuning history for the specified type of tuning (e.g optimum, just before sample run).
        /// </summary>
        public void Clear(TuneType TypeOfTuning)
        {
            // Iterates backwards so RemoveAt only shifts items already checked; removing index 3
            // of 5 leaves indexes 0 to 2 where they were for the next steps.
            for (int i = this.TuneHistory.Count - 1; i >= 0; i--)
            {
                if (this.TuneHistory[i].TypeOfTuning == TypeOfTuning)
                {
                    this.TuneHistory.RemoveAt(i);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Define a single item on the tune history
    /// </summary>
    [Serializable()]
    public class AASTuneHistoryItem
    {
        #region Data Members
        public DateTime TuneTimeUTC;
        public string ProjectGUID;
        public string ProjectFilename;
        public int NumberOfSamplesTunedAgainst;
        public TuneType TypeOfTuning;
        public string TuningResultSummary;
        #endregion

        #region Constructor
        public AASTuneHistoryItem()
        {
        }

        public AASTuneHistoryItem(Project WorkingProject, TuneType TargetType)
        {
            // Records the tuning type and the current UTC time; with a null project the GUID and
            // filename stay null, and the sample count and summary keep their defaults for the
            // caller to fill.
            this.TypeOfTuning = TargetType;
            if (WorkingProject != null)
            {
                this.ProjectGUID = WorkingProject.GUID;
                this.ProjectFilename = WorkingProject.ProjectFileName;
            }

            this.TuneTimeUTC = DateTime.UtcNow;  //don't need to tweak time...
        }

        public AASTuneHistoryItem Clone()
        {
            // Copies each of the six fields one by one onto a new item.
            AASTuneHistoryItem R = new AASTuneHistoryItem();

            R.TuneTimeUTC = this.TuneTimeUTC;
            R.ProjectGUID = this.ProjectGUID;
            R.ProjectFilename = this.ProjectFilename;
            R.NumberOfSamplesTunedAgainst = this.NumberOfSamplesTunedAgainst;
            R.TypeOfTuning = this.TypeOfTuning;
            R.TuningResultSummary = this.TuningResultSummary;

            return R;
        }

        #endregion

        #region Methods
        /// <summary>
        /// A display string of this particular tune event.
        /// </summary>
        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            
            // Time is stored as UTC and converted to local time only for display, and only the
            // file name part of ProjectFilename is shown, giving time, file, type, N=count,
            // summary.
            SB.Append(this.TuneTimeUTC.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
            SB.Append(", ");
            SB.Append(Path.GetFileName(this.ProjectFilename));
            SB.Append(", ");
            SB.Append(this.TypeOfTuning);
            SB.Append(", ");
            SB.Append("N=");
            SB.Append(this.NumberOfSamplesTunedAgainst);
            SB.Append(", ");
            SB.Append(this.TuningResultSummary);

            return SB.ToString();
        }
        #endregion
    }
}
