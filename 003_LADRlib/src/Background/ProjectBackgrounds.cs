/*
 * Holds one project's background definitions, the working time spans and the per-mass exclusion
 * periods, and keeps them consistent with one another, with XML serialization driven by the
 * attribute names and the ShouldSerialize methods. Changes to working time spans flow outward:
 * adding, updating or removing a span also edits each affected background's integration periods
 * and the exclusion set, and raises FlagForAutoRegeneration. Inclusion and exclusion of a span for
 * one mass move it between ExclusionPeriods and the integration periods of that mass's
 * backgrounds. Splitting, merging and boundary shifting reshape backgrounds in time, and every add
 * goes through LazyAdd so unique names stay distinct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using LADRlib.Chem;
using LADRlib.MathLib;
using LADRlib.Misc;

namespace LADRlib.Background
{
    /// <summary>
    /// Container for a project's backgrounds; every list starts non-null so callers can iterate
    /// without null checks after construction.
    /// </summary>
    [Serializable]
    public class ProjectBackgrounds
    {
        #region members

        /// <summary>
        /// Project-wide working time periods, kept sorted and non-overlapping by
        /// AddWorkingTimePeriod; they are also the default avoidance periods for splitting and
        /// boundary shifting.
        /// </summary>
        [XmlElement(ElementName = "BWTS")]
        public List<TimePeriod> WorkingTimeSpans = new List<TimePeriod>();
        /// <summary>
        /// Per-mass record of working periods that are excluded from integration; consulted by
        /// GetIntegrationPeriods and ToggleTimeperiod.
        /// </summary>
        [XmlElement(ElementName = "BEPS")]
        public RuleSet.BackgroundExclusionPeriods ExclusionPeriods = new RuleSet.BackgroundExclusionPeriods();
        /// <summary>
        /// Backgrounds of all masses in one list; lookups scan it in order, so list order decides
        /// which background wins when several match.
        /// </summary>
        [XmlElement(ElementName = "BL")]
        public List<BackgroundObject> BackgroundList = new List<BackgroundObject>();
        /// <summary>
        /// Set true by AddWorkingTimePeriod, UpdateWorkingTimePeriod and RemoveWorkingTimePeriod;
        /// no method here clears it.
        /// </summary>
        [XmlElement(ElementName = "FAR")]
        public bool FlagForAutoRegeneration = false;
        #endregion
        #region Conditional Serialization
        /// <summary>
        /// XmlSerializer calls these ShouldSerialize methods to omit empty or default members,
        /// keeping the XML short; on load the omitted members keep their initialized empty or false
        /// values.
        /// </summary>
        public bool ShouldSerializeWorkingTimeSpans()
        {
            return ((WorkingTimeSpans != null) && (WorkingTimeSpans.Count > 0));
        }
        public bool ShouldSerializeExclusionPeriods()
        {
            return ((ExclusionPeriods != null) && (!ExclusionPeriods.IsEmpty()));
        }
        public bool ShouldSerializeBackgroundList()
        {
            return ((BackgroundList != null) && (BackgroundList.Count > 0));
        }
        public bool ShouldSerializeFlagForAutoRegeneration()
        {
            // False is omitted because it equals the field's initial value, so a round trip yields
            // the same flag.
            return FlagForAutoRegeneration;
        }
        #endregion

        #region support methods

        /// <summary>
        /// Builds an independent copy: backgrounds are cloned one by one, working spans are cloned
        /// through GetWorkingTimeSpans, and exclusion periods through their own Clone. The copy
        /// gets its own lock object, not a shared one.
        /// </summary>
        public ProjectBackgrounds Clone()
        {
            ProjectBackgrounds NewPB = new ProjectBackgrounds();
            for(int i=0; i<this.BackgroundList.Count; i++)
            {
                NewPB.BackgroundList.Add(this.BackgroundList[i].Clone());
            }
            NewPB.WorkingTimeSpans = this.GetWorkingTimeSpans(); //this just needs to return the list properly.
            NewPB.ExclusionPeriods = this.ExclusionPeriods.Clone();
            NewPB.FlagForAutoRegeneration = this.FlagForAutoRegeneration;
            return NewPB;
        }
        /// <summary>
        /// Groups backgrounds under the isotopes asked for; backgrounds whose mass is not among the
        /// keys are left out, and a requested mass with no backgrounds still gets an empty list.
        /// </summary>
        public Dictionary<Isotope, List<BackgroundObject>> BinByMass(List<Isotope> ListOfMasses)
        {
            #region setup and input check

            // Dictionary lookup depends on Isotope's Equals and GetHashCode; a duplicate isotope
            // in the input just reassigns the same key to a fresh empty list instead of throwing.
            Dictionary<Isotope, List<BackgroundObject>> ReturnObj = new Dictionary<Isotope, List<BackgroundObject>>(ListOfMasses.Count);
            for (int i = 0; i < ListOfMasses.Count; i++)
            {
                ReturnObj[ListOfMasses[i]] = new List<BackgroundObject>();
            }
            #endregion
            #region binning the background list
            for (int i = 0; i < BackgroundList.Count; i++)
            {
                Isotope CurrentMass = BackgroundList[i].Mass;
                if (ReturnObj.ContainsKey(CurrentMass))
                {
                    ReturnObj[CurrentMass].Add(BackgroundList[i]);
                }
            }
            #endregion
            return ReturnObj;
        }

        /// <summary>
        /// Returns clones, so callers can edit the returned periods without changing
        /// WorkingTimeSpans.
        /// </summary>
        public List<TimePeriod> GetWorkingTimeSpans()
        {
            List<TimePeriod> ReturnObj = new List<TimePeriod>();
            for(int i=0; i<this.WorkingTimeSpans.Count; i++)
            {
                ReturnObj.Add(WorkingTimeSpans[i].Clone());
            }
            return ReturnObj;
        }
        
        /// <summary>
        /// Working spans not excluded for the given mass, in the sorted order of WorkingTimeSpans
        /// and as clones; an empty result means every span is excluded for that mass.
        /// </summary>
        public List<TimePeriod> GetIntegrationPeriods(Isotope aMass)
        {
            List<TimePeriod> ReturnObj = new List<TimePeriod>();
            for (int i = 0; i < WorkingTimeSpans.Count; i++)
            {
                if (!ExclusionPeriods.IsExcluded(aMass, WorkingTimeSpans[i]))
                {
                    ReturnObj.Add(WorkingTimeSpans[i].Clone());
                }
            }
            return ReturnObj;
        }

        /// <summary>
        /// Same filtering as GetIntegrationPeriods: spans excluded for aMass are skipped and the
        /// rest are returned as clones.
        /// </summary>
        public List<TimePeriod> GetWorkingTimeSpans(Isotope aMass)
        {
            List<TimePeriod> ReturnObj = new List<TimePeriod>();
            for (int i = 0; i < WorkingTimeSpans.Count; i++)
            {
                if (!ExclusionPeriods.IsExcluded(aMass, WorkingTimeSpans[i]))
                {
                    ReturnObj.Add(WorkingTimeSpans[i].Clone());
                }
            }
            return ReturnObj;
        }

        /// <summary>
        /// Flips the exclusion state of one span for one mass, delegating to IncludeTimeperiod or
        /// ExcludeTimeperiod so the backgrounds are updated too.
        /// </summary>
        public void ToggleTimeperiod(Isotope aMass, TimePeriod aTP)
        {
            if (ExclusionPeriods.IsExcluded(aMass, aTP))
            {
                IncludeTimeperiod(aMass, aTP);
            }
            else
            {
                ExcludeTimeperiod(aMass, aTP);
            }
        }
        public void IncludeTimeperiod(Isotope aMass, TimePeriod aTP)
        {
            // The exclusion entry is removed first, then the span is added back to every
            // background of this mass whose time validity covers it; backgrounds of other masses
            // are untouched.
            ExclusionPeriods.RemoveExclusionPeriod(aMass, aTP);
            for (int i = 0; i < BackgroundList.Count; i++)
            {
                if ((BackgroundList[i].Mass.Equals(aMass)) && (BackgroundList[i].TimeValidity.ValidForTimePeriod(aTP)))
                {
                    BackgroundList[i].AddIntegrationPeriod(aTP);
                }
            }
        }
        public void ExcludeTimeperiod(Isotope aMass, TimePeriod aTP)
        {
            // Mirror of IncludeTimeperiod: records the exclusion, then drops the span from the
            // integration periods of matching backgrounds of this mass.
            ExclusionPeriods.AddExclusionPeriod(aMass, aTP);
            for (int i = 0; i < BackgroundList.Count; i++)
            {
                if ((BackgroundList[i].Mass.Equals(aMass)) && (BackgroundList[i].TimeValidity.ValidForTimePeriod(aTP)))
                {
                    BackgroundList[i].RemoveIntegrationPeriod(aTP);
                }
            }
        }
        /// <summary>
        /// Returns true for an empty list, since no background fails the check.
        /// </summary>
        public bool IsAllAutoDefault()
        {
            for (int i = 0; i < BackgroundList.Count; i++)
            {
                if (!BackgroundList[i].IsAutoDefault)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Forwards to each background; anything cached there is rebuilt by that class, not here.
        /// </summary>
        public void ClearCache()
        {
            for (int i = 0; i < BackgroundList.Count; i++)
            {
                BackgroundList[i].ClearCache();
            }
        }

        #region Locks (please fully compartmentalize all in the interest of keeping order)
        /// <summary>
        /// Lock taken by ClearEverything, ClearBackgroundsForMass, ClearAllBackgrounds,
        /// MergeBackgrounds and both LazyAdd overloads; C# lock is re-entrant, so LazyAdd of a list
        /// can call the single LazyAdd while holding it.
        /// </summary>
        private readonly object ListLockingObject = new object();

        private void ClearEverything()
        {
            lock (this.ListLockingObject)
            {
                this.BackgroundList.Clear();
                this.WorkingTimeSpans.Clear();
                this.ExclusionPeriods.Clear();
            }
        }

        /// <summary>
        /// Matches are collected first and removed afterwards, because removing inside the index
        /// loop would shift later items and skip some of them. One warning per removed background
        /// is written to the system log.
        /// </summary>
        public void ClearBackgroundsForMass(Isotope aMass)
        {
            lock (this.ListLockingObject)
            {
                List<BackgroundObject> BOsToRemove = new List<BackgroundObject>();
                for (int i = 0; i < this.BackgroundList.Count; i++)
                {
                    if (this.BackgroundList[i].Mass.Equals(aMass))
                    {
                        BOsToRemove.Add(this.BackgroundList[i]);
                    }
                }
                foreach (BackgroundObject bo in BOsToRemove)
                {
                    this.BackgroundList.Remove(bo);
                    LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv1_Warning, "Background \"" + bo.UniqueName + "\" has been cleared for " + aMass.ToString());
                }
            }
        }

        /// <summary>
        /// The log entry is written after the lock is released; Reason is only used in the log
        /// text.
        /// </summary>
        public void ClearAllBackgrounds(String Reason)
        {
            lock (this.ListLockingObject)
            {
                this.BackgroundList.Clear();
            }
            LADRlibSystem.AddToSystemLog(ActionLog.ErrorLevel.Lv1_Warning, "All backgrounds have been cleared. Reason: " + Reason);
        }
        
        /// <summary>
        /// Returns false without changing anything when the period equals an existing span or
        /// intersects any of them; on success the span is added, the list re-sorted, and the span
        /// given to backgrounds that cover it.
        /// </summary>
        public Boolean AddWorkingTimePeriod(LADRlib.MathLib.TimePeriod NewTimeperiodValue)
        {
            #region shortcut for duplicates (working timeperiods are identical)
            // Contains compares with TimePeriod's Equals; the intersection loop below would also
            // reject an identical span, this just returns early.
            if (WorkingTimeSpans.Contains(NewTimeperiodValue))
            {
                return false;
            }
            #endregion
            #region shortcut for overlapping working timeperiods (reject regardless of duplication)
            for (int i = 0; i < WorkingTimeSpans.Count; i++)
            {
                if (WorkingTimeSpans[i].Intersects(NewTimeperiodValue))
                {
                    return false;
                }
            }
            #endregion
            #region adding and sorting the new working timeperiod
            WorkingTimeSpans.Add(NewTimeperiodValue);
            // Sort uses TimePeriod's default comparison, so the list stays in the order
            // GetIntegrationPeriods and the boundary methods expect.
            WorkingTimeSpans.Sort();
            #endregion
            #region adding to the existing backgrounds
            // All backgrounds whose validity covers the new span receive it, regardless of mass
            // and without consulting ExclusionPeriods.
            for (int i = 0; i < BackgroundList.Count; i++)
            {
                BackgroundObject PossibleBO = BackgroundList[i];
                if (PossibleBO.TimeValidity.ValidForTimePeriod(NewTimeperiodValue))
                {
                    PossibleBO.AddIntegrationPeriod(NewTimeperiodValue);
                }
            }
            #endregion
            FlagForAutoRegeneration = true;
            return true;
        }

        /// <summary>
        /// Edits a span in place so existing references to that TimePeriod object see the new
        /// values, then lets each background and the exclusion set apply the same change.
        /// </summary>
        public void UpdateWorkingTimePeriod(TimePeriod OldTP, TimePeriod NewTP)
        {
            for(int i=0; i<WorkingTimeSpans.Count; i++)
            {
                //cannot count on indexes being accurate.
                if(WorkingTimeSpans[i]==OldTP)
                {
                    // Set copies NewTP's values into the stored object instead of replacing it;
                    // break stops after the first match.
                    WorkingTimeSpans[i].Set(NewTP);
                    break;
                }
            }
            // Backgrounds and exclusions are updated even when no stored span matched OldTP.
            for(int i=0; i<BackgroundList.Count; i++)
            {
                BackgroundList[i].UpdateIntegrationPeriod(OldTP, NewTP);
            }
            ExclusionPeriods.UpdateExclusionPeriod(OldTP, NewTP);
            FlagForAutoRegeneration = true;
        }

        /// <summary>
        /// Removes the span from the working list, from each background's integration periods and
        /// from the exclusion entries of every mass.
        /// </summary>
        public void RemoveWorkingTimePeriod(TimePeriod aTP)
        {
            if (WorkingTimeSpans.Contains(aTP))
            {
                WorkingTimeSpans.Remove(aTP);
            }
            List<BackgroundObject> BOsToRemove = new List<BackgroundObject>();
            for (int i = 0; i < BackgroundList.Count; i++)
            {
                BackgroundObject CurrentBO = BackgroundList[i];
                CurrentBO.RemoveIntegrationPeriod(aTP);
                // A background left with no integration periods is dropped from the list; removal
                // happens after the loop so indices stay valid while scanning.
                if (CurrentBO.IntegrationPeriods.Count <= 0)
                {
                    BOsToRemove.Add(CurrentBO);
                }
            }
            foreach (BackgroundObject CurrBO in BOsToRemove)
            {
                BackgroundList.Remove(CurrBO);
            }
            ExclusionPeriods.RemoveExclusionPeriod(aTP);
            FlagForAutoRegeneration = true;
        }

        /// <summary>
        /// A single time point is wrapped as a zero-length period, e.g. 42.0 becomes the period
        /// 42.0 to 42.0, so both overloads share one validity test.
        /// </summary>
        public BackgroundObject GetApplicableBackground(Isotope TargetMass, Double TargetTimepoint)
        {
            return GetApplicableBackground(TargetMass, new TimePeriod(TargetTimepoint, TargetTimepoint));
        }
        /// <summary>
        /// Returns the first background in list order with this mass whose validity covers the
        /// period, or null when none does.
        /// </summary>
        public BackgroundObject GetApplicableBackground(Isotope TargetMass, TimePeriod TargetTimeperiod)
        {
            for (int i = 0; i < BackgroundList.Count; i++)
            {
                if ((BackgroundList[i].Mass.Equals(TargetMass)) && (BackgroundList[i].TimeValidity.ValidForTimePeriod(TargetTimeperiod)))
                {
                    return BackgroundList[i];
                }
            }
            return null;
        }
        /// <summary>
        /// All backgrounds of one mass in list order; an empty list when the mass has none.
        /// </summary>
        public List<BackgroundObject> GetApplicableBackgrounds(Isotope TargetMass)
        {
            List<BackgroundObject> BackgroundsForTargetMass = new List<BackgroundObject>();
            for (int i = 0; i < BackgroundList.Count; i++)
            {
                if (BackgroundList[i].Mass.Equals(TargetMass))
                {
                    BackgroundsForTargetMass.Add(BackgroundList[i]);
                }
            }
            return BackgroundsForTargetMass;
        }
        /// <summary>
        /// Fails on the first repeated UniqueName, comparing case-sensitively; on success
        /// ErrorMessage is an empty string rather than null.
        /// </summary>
        public Boolean Validate(out String ErrorMessage)
        {
            List<String> ExistingNames = new List<String>(BackgroundList.Count);
            foreach (BackgroundObject aBO in BackgroundList)
            {
                if (ExistingNames.Contains(aBO.UniqueName))
                {
                    ErrorMessage = "Non unique name in background list detected: " +aBO.UniqueName;
                    return false;
                }
                ExistingNames.Add(aBO.UniqueName);
            }
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Moves the shared edge between two adjacent backgrounds to NewBoundary and rebuilds both
        /// as clones. TP1 must be the validity period of the left background ending at the edge and
        /// TP2 the right one starting there. Integration periods that fall outside their owner's
        /// new validity move to the other background. Returns null and leaves BackgroundList
        /// untouched when either side would end with no integration periods.
        /// </summary>
        public BackgroundBoundary ShiftBackgroundBoundary(BackgroundObject OriginalBGObj1, TimePeriod TP1, BackgroundObject OriginalBGObj2, TimePeriod TP2, double NewBoundary, List<TimePeriod> AvoidancePeriods)
        {
            #region setup and input check
            // A null or empty avoidance list falls back to the working spans, so by default the
            // boundary cannot land inside a working period.
            if ((AvoidancePeriods == null) || (AvoidancePeriods.Count <= 0))
            {
                AvoidancePeriods = this.WorkingTimeSpans;
            }
            for (int i = 0; i < AvoidancePeriods.Count; i++)
            {
                // Only the first avoidance period containing the boundary is used; the boundary
                // snaps onto that period's start or end, e.g. 13 inside a 10 to 20 period becomes
                // 10 when ClosestToStart is true and 20 otherwise.
                if (AvoidancePeriods[i].Contains(NewBoundary))
                {
                    if (AvoidancePeriods[i].ClosestToStart(NewBoundary))
                    {
                        NewBoundary = AvoidancePeriods[i].StartTime;
                    }
                    else
                    {
                        NewBoundary = AvoidancePeriods[i].EndTime;
                    }
                    break;
                }
            }
            #endregion
            #region initialization
            // Work is done on clones so the originals stay unchanged until both results pass the
            // checks below.
            BackgroundObject NewBO1 = OriginalBGObj1.Clone();
            BackgroundObject NewBO2 = OriginalBGObj2.Clone();
            List<TimePeriod> BO1_Times = NewBO1.TimeValidity.GetApplicableTimePeriods();
            List<TimePeriod> BO2_Times = NewBO2.TimeValidity.GetApplicableTimePeriods();
            // If TP1 is not found in the clone's periods, WantedTP1 stays the caller's object and
            // that side's validity is not moved.
            TimePeriod WantedTP1 = TP1; //need new object references
            for (int i = 0; i < BO1_Times.Count; i++)
            {
                if (BO1_Times[i] == TP1)
                {
                    BO1_Times[i].EndTime = NewBoundary;
                    WantedTP1 = BO1_Times[i];
                    break;
                }
            }
            TimePeriod WantedTP2 = TP2; //need new object references
            for (int i = 0; i < BO2_Times.Count; i++)
            {
                if (BO2_Times[i] == TP2)
                {
                    BO2_Times[i].StartTime = NewBoundary;
                    WantedTP2 = BO2_Times[i];
                    break;
                }
            }
            NewBO1.TimeValidity.SetTimePeriods(BO1_Times);
            NewBO2.TimeValidity.SetTimePeriods(BO2_Times);
            #endregion
            #region checking for duplicate validities in blank space and moving
            // Loops run backwards because RemoveAt shifts later items; a period invalid for one
            // background is handed to the other.
            for (int i = NewBO1.IntegrationPeriods.Count - 1; i >= 0; i--)
            {
                if (!NewBO1.TimeValidity.ValidForTimePeriod(NewBO1.IntegrationPeriods[i]))
                {
                    NewBO2.IntegrationPeriods.Add(NewBO1.IntegrationPeriods[i]);
                    NewBO1.IntegrationPeriods.RemoveAt(i);
                }
            }
            for (int i = NewBO2.IntegrationPeriods.Count - 1; i >= 0; i--)
            {
                if (!NewBO2.TimeValidity.ValidForTimePeriod(NewBO2.IntegrationPeriods[i]))
                {
                    NewBO1.IntegrationPeriods.Add(NewBO2.IntegrationPeriods[i]);
                    NewBO2.IntegrationPeriods.RemoveAt(i);
                }
            }
            #endregion
            #region safety check for no timeperiods inside working time period
            // Both checks run before BackgroundList is touched, so returning null here changes
            // nothing in this object.
            if (NewBO1.IntegrationPeriods.Count <= 0)
            {
                return null;
            }
            if (NewBO2.IntegrationPeriods.Count <= 0)
            {
                return null;
            }
            NewBO1.IntegrationPeriods.Sort();
            NewBO2.IntegrationPeriods.Sort();
            #endregion
            NewBO1.TimePeriodsChanged();
            NewBO2.TimePeriodsChanged();
            // Development-only check that the first validity period of the left result ends
            // exactly where the right result's first period starts.
            if (LADRlibSystem.DEVELOPMENT_VERSION)
            {
                if (NewBO1.TimeValidity.GetApplicableTimePeriods()[0].EndTime != NewBO2.TimeValidity.GetApplicableTimePeriods()[0].StartTime)
                {
                    throw (new Exception("Failure in shift background boundary."));
                }
            }
            #region integrate back into system
            // Both originals must be in BackgroundList; IndexOf returns -1 otherwise and the
            // indexer throws ArgumentOutOfRangeException.
            this.BackgroundList[this.BackgroundList.IndexOf(OriginalBGObj1)] = NewBO1;
            this.BackgroundList[this.BackgroundList.IndexOf(OriginalBGObj2)] = NewBO2;
            #endregion
            return new BackgroundBoundary() { BackgroundToLeft = NewBO1, BackgroundToRight = NewBO2, TimePeriodToLeft = WantedTP1, TimePeriodToRight=WantedTP2 };
        }
        /// <summary>
        /// Moves a split point that falls inside an avoidance period to 0.01 beyond that period's
        /// nearer edge, so the point lies outside it rather than on its edge; e.g. for a 10 to 20
        /// period, a point reported as closest to start becomes 9.99, otherwise 20.01. Points
        /// outside all avoidance periods come back unchanged.
        /// </summary>
        public Double CorrectSplitPoint(Double SplitPoint, List<TimePeriod> AvoidancePeriods)
        {
            if ((AvoidancePeriods == null) || (AvoidancePeriods.Count <= 0))
            {
                AvoidancePeriods = this.WorkingTimeSpans;
            }
            for (int i = 0; i < AvoidancePeriods.Count; i++)
            {
                if (AvoidancePeriods[i].Contains(SplitPoint))
                {
                    if (AvoidancePeriods[i].ClosestToStart(SplitPoint))
                    {
                        SplitPoint = AvoidancePeriods[i].StartTime - 0.01;
                    }
                    else
                    {
                        SplitPoint = AvoidancePeriods[i].EndTime + 0.01;
                    }
                    break;
                }
            }
            return SplitPoint;
        }
        /// <summary>
        /// Checks the split conditions on the corrected point: it must lie in the background's
        /// validity, the background needs at least two integration periods and must allow time
        /// period selection, no integration period may contain the point, and at least one valid
        /// integration period must lie wholly on each side.
        /// </summary>
        public Boolean CanSplitBackground(BackgroundObject aBO, Double SplitPoint, List<TimePeriod> AvoidancePeriods)
        {
            // SplitPoint is a value parameter, so this correction stays local; TimeSplitBackground
            // repeats it.
            SplitPoint = CorrectSplitPoint(SplitPoint, AvoidancePeriods);
            if (!aBO.TimeValidity.ValidForTimePoint(SplitPoint))
            {
                return false;
            }
            if (aBO.IntegrationPeriods.Count <= 1)
            {
                return false;//can't split
            }
            if (!aBO.AllowTimeperiodSelection)
            {
                return false;
            }
            int CountValidLeft = 0;
            int CountValidRight = 0;
            // Example: periods 0 to 5 and 10 to 15 with point 7 give one left and one right, so
            // the split is allowed; point 3 falls inside the first period and is refused.
            for (int i = aBO.IntegrationPeriods.Count - 1; i >= 0; i--)
            {
                if (aBO.IntegrationPeriods[i].Contains(SplitPoint))
                {
                    return false;
                }
                if (aBO.TimeValidity.ValidForTimePeriod(aBO.IntegrationPeriods[i]))
                {
                    if (aBO.IntegrationPeriods[i].EndTime < SplitPoint)
                    {
                        CountValidLeft++;
                    }
                    else if (aBO.IntegrationPeriods[i].StartTime > SplitPoint)
                    {
                        CountValidRight++;
                    }
                }
            }
            if ((CountValidLeft <= 0) | (CountValidRight <= 0))//didn't find a possible left or a possible right.
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Splits aBO at the corrected point: aBO keeps everything before it, a clone takes
        /// everything after, and the clone is added through LazyAdd. Does nothing when
        /// CanSplitBackground refuses.
        /// </summary>
        public void TimeSplitBackground(BackgroundObject aBO, Double SplitPoint, List<TimePeriod> AvoidancePeriods)
        {
            if (!CanSplitBackground(aBO, SplitPoint, AvoidancePeriods))
            {
                return;//can't split
            }
            SplitPoint = CorrectSplitPoint(SplitPoint, AvoidancePeriods);
            // The clone keeps the mass and settings of aBO but starts with no validity and no
            // integration periods; it is filled from what aBO gives up.
            BackgroundObject NewBO = aBO.Clone();
            NewBO.TimeValidity.ClearApplicability();
            NewBO.IntegrationPeriods.Clear();
            //clean up integration periods:
            for (int i = aBO.IntegrationPeriods.Count - 1; i >= 0; i--)
            {
                if (aBO.IntegrationPeriods[i].Contains(SplitPoint))
                {
                    throw (new Exception("Unable to split background inside working time period."));
                }
                // Integration periods starting after the point move to the new background;
                // iterating backwards keeps RemoveAt from skipping items.
                if (aBO.IntegrationPeriods[i].StartTime > SplitPoint)
                {
                    NewBO.AddIntegrationPeriod(aBO.IntegrationPeriods[i]);
                    aBO.IntegrationPeriods.RemoveAt(i);
                }
            }
            if (NewBO.IntegrationPeriods.Count <= 0)
            {
                return;//target integration period wasn't inside the temporal boundaries of the background (this should be redundant with the CanSplit check)
            }
            // Restores aBO's integration periods from the clone and returns without adding it.
            if (aBO.IntegrationPeriods.Count <= 0)
            {
                //shouldn't ever happen
                aBO.IntegrationPeriods.AddRange(NewBO.IntegrationPeriods);
                aBO.IntegrationPeriods.Sort();
                return;
            }
            //clean up time validities (using cloned objects occasionally):
            List<TimePeriod> ValidPeriods = aBO.TimeValidity.GetApplicableTimePeriods();
            for (int i = ValidPeriods.Count - 1; i >= 0; i--)
            {
                // A validity period straddling the point is cut in two: aBO keeps the part up to
                // the point and the clone gets the part from the point onward.
                if (ValidPeriods[i].Contains(SplitPoint))
                {
                    TimePeriod NewTP1 = new TimePeriod(ValidPeriods[i].StartTime, SplitPoint);
                    TimePeriod NewTP2 = new TimePeriod(SplitPoint, ValidPeriods[i].EndTime);

                    ValidPeriods.RemoveAt(i);
                    ValidPeriods.Add(NewTP1);
                    NewBO.TimeValidity.AddTimePeriod(NewTP2);
                    break;
                }
                else if (ValidPeriods[i].StartTime > SplitPoint)
                {
                    NewBO.TimeValidity.AddTimePeriod(ValidPeriods[i]);
                    ValidPeriods.RemoveAt(i);
                    // The loop goes on, so earlier validity periods are checked as well.
                }
            }
            NewBO.TimeValidity.Sort();
            aBO.TimeValidity.SetTimePeriods(ValidPeriods);
            // The new background gets a fresh Colour so it can be told apart from aBO.
            NewBO.DisplayColour = new Colour(true);
            aBO.TimePeriodsChanged();
            NewBO.TimePeriodsChanged();
            // The clone still carries aBO's UniqueName, so LazyAdd gives it a numeric suffix such
            // as "_1".
            this.LazyAdd(NewBO);
        }

        /// <summary>
        /// Joins two time-adjacent backgrounds into the earlier one and removes the later one from
        /// the list. Both must have at least one validity period, otherwise the index of the last
        /// period is -1 and the indexer throws.
        /// </summary>
        public void MergeBackgrounds(BackgroundObject aBO1, BackgroundObject aBO2)
        {
            lock (this.ListLockingObject)
            {
                aBO1.TimeValidity.Sort();
                aBO2.TimeValidity.Sort();
                List<TimePeriod> TS1 = aBO1.TimeValidity.GetApplicableTimePeriods();
                List<TimePeriod> TS2 = aBO2.TimeValidity.GetApplicableTimePeriods();
                // Swaps the pair when aBO1's last period does not start before aBO2's first, so
                // aBO1 always ends up as the earlier background.
                if (TS1[TS1.Count - 1].StartTime >= TS2[0].StartTime)
                {
                    BackgroundObject TempBO = aBO1;
                    aBO1 = aBO2;
                    aBO2 = TempBO;
                    List<TimePeriod> TempTS = TS1;
                    TS1 = TS2;
                    TS2 = TempTS;
                }
                // Merging needs the earlier background's last period to end exactly where the
                // later one's first period starts, compared as exact doubles.
                if (TS1[TS1.Count - 1].EndTime != TS2[0].StartTime)
                {
                    throw (new Exception("Unable to merge, the applicable time periods are not continuous from first background to second."));
                }

                aBO1.IntegrationPeriods.AddRange(aBO2.IntegrationPeriods);
                // The touching pair is fused by stretching the earlier period's end; the remaining
                // later periods are appended. Example: 0 to 10 plus 10 to 25 and 30 to 40 gives 0
                // to 25 and 30 to 40.
                TS1[TS1.Count - 1].EndTime = TS2[0].EndTime;
                for(int i = 1; i < TS2.Count; i++)
                {
                    TS1.Add(TS2[i]);
                }
                aBO1.TimeValidity.SetTimePeriods(TS1);
                aBO1.TimePeriodsChanged();
                BackgroundList.Remove(aBO2);
            }
        }


        public List<BackgroundBoundary> GetBackgroundBoundaries(Isotope aMass)
        {
            return GetBackgroundBoundaries(GetApplicableBackgrounds(aMass));
        }
        /// <summary>
        /// Finds every point where a validity period of one background ends exactly where a period
        /// of another begins, returned with left and right sides in time order. A null input gives
        /// an empty list.
        /// </summary>
        public List<BackgroundBoundary> GetBackgroundBoundaries(List<BackgroundObject> CurrentBackgrounds)
        {
            List<BackgroundBoundary> ReturnObj = new List<BackgroundBoundary>();
            if (CurrentBackgrounds == null)
            {
                return ReturnObj;
            }
            for (int i = 0; i < CurrentBackgrounds.Count; i++)
            {
                BackgroundObject LeftBO = CurrentBackgrounds[i];
                // Backgrounds that do not allow time period selection are skipped on both sides,
                // so they never form boundaries.
                if (!LeftBO.AllowTimeperiodSelection)
                {
                    continue;
                }
                List<TimePeriod> LeftTPs = LeftBO.TimeValidity.GetApplicableTimePeriods();
                for (int j = 0; j < LeftTPs.Count; j++)
                {
                    TimePeriod LeftTP = LeftTPs[j];

                    // Starting k at i + 1 compares each pair of backgrounds once; both
                    // orientations are tested below so the pair order in the list does not matter.
                    for (int k = i + 1; k < CurrentBackgrounds.Count; k++)
                    {
                        BackgroundObject RightBO = CurrentBackgrounds[k];
                        if (!RightBO.AllowTimeperiodSelection)
                        {
                            continue;
                        }
                        List<TimePeriod> RightTPs = RightBO.TimeValidity.GetApplicableTimePeriods();
                        for (int l = 0; l < RightTPs.Count; l++)
                        {

                            TimePeriod RightTP = RightTPs[l];
                            // Exact double equality; periods separated by any gap, even 0.01, do
                            // not form a boundary.
                            if (LeftTP.EndTime == RightTP.StartTime)
                            {
                                //Found a boundary (point object)
                                BackgroundBoundary NewBB = new BackgroundBoundary();
                                NewBB.BackgroundToLeft = LeftBO;
                                NewBB.TimePeriodToLeft = LeftTP;
                                NewBB.BackgroundToRight = RightBO;
                                NewBB.TimePeriodToRight = RightTP;

                                ReturnObj.Add(NewBB);
                            }
                            else if (RightTP.EndTime == LeftTP.StartTime)
                            {
                                //Found another boundary
                                BackgroundBoundary NewBB = new BackgroundBoundary();
                                NewBB.BackgroundToLeft = RightBO;
                                NewBB.TimePeriodToLeft = RightTP;
                                NewBB.BackgroundToRight = LeftBO;
                                NewBB.TimePeriodToRight = LeftTP;

                                ReturnObj.Add(NewBB);
                            }
                        }
                    }

                }
            }

            return ReturnObj;
        }
        #endregion
        /// <summary>
        /// Names in list order; may contain repeats if the list was filled without LazyAdd.
        /// </summary>
        public List<String> GetUniqueNameList()
        {
            List<String> BGNames = new List<String>(BackgroundList.Count);
            for (int i = 0; i < BackgroundList.Count; i++)
            {
                BGNames.Add(BackgroundList[i].UniqueName);
            }
            return BGNames;
        }

        /// <summary>
        /// Holds the lock across the whole batch so names assigned in one batch are checked against
        /// each other.
        /// </summary>
        public void LazyAdd(List<BackgroundObject> BackgroundsToAdd)
        {
            lock (this.ListLockingObject)
            {
                for (int i = 0; i < BackgroundsToAdd.Count; i++)
                {
                    this.LazyAdd(BackgroundsToAdd[i]);
                }
            }
        }
        /// <summary>
        /// Adds the background, renaming it first when its name is blank or already used. Suffixes
        /// "_1", "_2" and so on are tried until a free one is found, e.g. a second "Blank" becomes
        /// "Blank_1".
        /// </summary>
        public void LazyAdd(BackgroundObject BackgroundToAdd)
        {
            lock (this.ListLockingObject)
            {
                if (this.CheckName(BackgroundToAdd.UniqueName))
                {
                    this.BackgroundList.Add(BackgroundToAdd);
                    return;
                }
                else
                {
                    int i = 1;
                    // A null name concatenates as empty, so it becomes "_1" when that is free.
                    while (!this.CheckName(BackgroundToAdd.UniqueName + "_" + i.ToString()))
                    {
                        i++;
                        // Gives up with an exception after the suffix 10000 has also been taken.
                        if (i > 10000)
                        {
                            throw (new Exception("Counter reached 10000 when trying to determine unique name."));
                        }
                    }
                    BackgroundToAdd.UniqueName = BackgroundToAdd.UniqueName + "_" + i.ToString();
                    this.BackgroundList.Add(BackgroundToAdd);
                    return;
                }
            }
        }
        /// <summary>
        /// Renames the background found under OldName; returns false for a blank new name, an
        /// unknown old name or a new name already in use.
        /// </summary>
        public bool UpdateName(String OldName, String NewName)
        {
            if(String.IsNullOrEmpty(NewName)|String.IsNullOrWhiteSpace(NewName))
            {
                return false;
            }
            // Returns true before the lookup, so an unchanged name succeeds even when no
            // background has it.
            if(OldName==NewName)
            {
                return true;
            }
            BackgroundObject WantedBO = this.GetByName(OldName);
            if(WantedBO==null)
            {
                return false;
            }
            if(!this.CheckName(NewName))
            {
                return false;
            }
            WantedBO.UniqueName = NewName;
            return true;
        }
        /// <summary>
        /// A name is acceptable only when it is not null, empty or whitespace and no background
        /// already has it, compared case-sensitively.
        /// </summary>
        public bool CheckName(String ProposedName)
        {
            if (String.IsNullOrEmpty(ProposedName)|String.IsNullOrWhiteSpace(ProposedName))
            {
                return false;
            }
            for(int i=0; i<BackgroundList.Count; i++)
            {
                if(BackgroundList[i].UniqueName==ProposedName)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// First background in list order with exactly this name, or null for a blank or unknown
        /// name.
        /// </summary>
        public BackgroundObject GetByName(String Name)
        {
            if (String.IsNullOrEmpty(Name) | String.IsNullOrWhiteSpace(Name))
            {
                return null;
            }
            for (int i = 0; i < BackgroundList.Count; i++)
            {
                if (BackgroundList[i].UniqueName == Name)
                {
                    return BackgroundList[i];
                }
            }
            return null;
        }
        #endregion
    }
}
