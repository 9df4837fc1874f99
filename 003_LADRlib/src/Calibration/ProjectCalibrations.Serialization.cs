/*
 * Manages a project's calibration objects together with the working time spans they integrate over
 * and the periods excluded per quantification setup and mass ratio. Working spans are the master
 * list: adding, updating or removing one is pushed into the affected calibrations' integration
 * periods and into the exclusion set, and sets FlagForAutoRegeneration. Calibrations are looked up
 * by quantification setup name (case-insensitive), mass ratio key and laser parameters, or by
 * unique name (case-sensitive). Boundary shifting, splitting and merging rewrite the validity
 * periods of calibrations that sit next to each other in time. Several list-changing methods take
 * ListLockingObject and the others do not.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using LADRlib.ActionLog;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.RuleSet;


namespace LADRlib.Calibration
{
    [Serializable]
	public partial class ProjectCalibrations {
        //------------------ Members

		[XmlElement(ElementName = "CWTS")]
		public List<TimePeriod> WorkingTimeSpans = new List<TimePeriod>();

		/// <summary>
		/// Holds the exclusions per setup and mass ratio that GetIntegrationPeriods,
		/// ToggleTimeperiod and the include and exclude methods consult.
		/// </summary>
		[XmlElement(ElementName = "CEPS")]
		public CalibrationExclusionPeriods ExclusionPeriods = new CalibrationExclusionPeriods();

		[XmlElement(ElementName = "CL")]
		public List<CalibrationObject> CalibrationList = new List<CalibrationObject>();

		/// <summary>
		/// Every working-span change in this class sets this flag, and no method in this file sets
		/// it back to false.
		/// </summary>
		[XmlElement(ElementName = "FAR")]
		public bool FlagForAutoRegeneration;

		//------------------ Common Supporting Functions

		public ProjectCalibrations Clone()
		{
			// Calibrations and working spans are copied element by element through their own Clone
			// methods, so the copy gets new list instances.
			ProjectCalibrations newProjCal = new ProjectCalibrations();

			for (int I = 0; I < CalibrationList.Count; I++)
				newProjCal.CalibrationList.Add(CalibrationList[I].Clone());

			newProjCal.WorkingTimeSpans = GetWorkingTimeSpans();
			newProjCal.ExclusionPeriods = ExclusionPeriods.Clone();
			newProjCal.FlagForAutoRegeneration = FlagForAutoRegeneration;

			return newProjCal;
		}

		/// <summary>
		/// Returns a new list of cloned periods, so callers can sort or edit it without touching
		/// WorkingTimeSpans.
		/// </summary>
		public List<TimePeriod> GetWorkingTimeSpans()
		{
			List<TimePeriod> newWPS = new List<TimePeriod>();
			for (int I = 0; I < WorkingTimeSpans.Count; I++)
				newWPS.Add(WorkingTimeSpans[I].Clone());
			return newWPS;
		}

		/// <summary>
		/// Keeps clones of the working spans that the exclusion set does not exclude for this setup
		/// and mass ratio, in working-span order. For example, spans A, B and C with B excluded
		/// give A and C.
		/// </summary>
		public List<TimePeriod> GetIntegrationPeriods(QuantSetup TheQS, MassRatioResultKey MassRatioKey)
        {
			List<TimePeriod> retValue = new List<TimePeriod>();
			for (int I = 0; I < WorkingTimeSpans.Count; I++)
            {
				if (ExclusionPeriods.IsExcluded(TheQS, MassRatioKey, WorkingTimeSpans[I]) == false)
					retValue.Add(WorkingTimeSpans[I].Clone());
			}
			return retValue;
		}
		
		/// <summary>
		/// Returns true for an empty list.
		/// </summary>
		public bool IsAllAutoDefault()
		{
			for (int I = 0; I < CalibrationList.Count; I++)
				if (CalibrationList[I].IsAutoDefault == false)
					return false;
			return true;
		}
		
		public void ClearCache()
		{
			for (int I = 0; I < CalibrationList.Count; I++)
				CalibrationList[I].ClearCache();
		}

		/// <summary>
		/// Folds aBO2 into aBO1 when aBO1's last validity period ends exactly where aBO2's first
		/// one begins. With A valid 0–10 and B valid 10–20 and 30–40, A's last period is stretched
		/// to end at 20 and 30–40 is appended, giving A 0–20 and 30–40. B's integration periods
		/// then join A, A is renamed from an empty description, and B leaves the list.
		/// </summary>
		public void MergeCalibrations(CalibrationObject aBO1, CalibrationObject aBO2)
		{
			lock (ListLockingObject)
			{
				aBO1.TimeValidity.Sort();
				aBO2.TimeValidity.Sort();

				List<TimePeriod> L1 = aBO1.TimeValidity.GetApplicableTimePeriods();
				List<TimePeriod> L2 = aBO2.TimeValidity.GetApplicableTimePeriods();
				// Each list must hold at least one period, and the two time values must be exactly
				// equal.
				if (L1[L1.Count - 1].EndTime != L2[0].StartTime)
					throw new Exception("Unable to merge, the applicable time periods are not continuous from first Calibration to second.");

				aBO1.AddIntegrationPeriods(aBO2.IntegrationPeriods);

				L1[L1.Count - 1].EndTime = L2[0].EndTime;
				for (int I = 1; I < L2.Count; I++)
					L1.Add(L2[I]);

				aBO1.TimeValidity.SetTimePeriods(L1);
				aBO1.SetName("");

				CalibrationList.Remove(aBO2);

			}
		}
		
		public List<CalibrationBoundary> GetCalibrationBoundaries()
		{
			return GetCalibrationBoundaries(CalibrationList);
		}

		/// <summary>
		/// Each calibration is paired only with those after it, and each pair of validity periods
		/// is tested in both directions. Every touching pair therefore yields one boundary with the
		/// earlier period on the left. For example, A valid 0–10 and B valid 10–20 give A/0–10 on
		/// the left and B/10–20 on the right, whichever of the two comes first in the list. A null
		/// list gives an empty result.
		/// </summary>
		public List<CalibrationBoundary> GetCalibrationBoundaries(List<CalibrationObject> CurrentCalibrations)
		{
			List<CalibrationBoundary> CBList = new List<CalibrationBoundary>();
			if (CurrentCalibrations == null) return CBList;

			for (int I = 0; I < CurrentCalibrations.Count; I++)
            {
				CalibrationObject aBO1 = CurrentCalibrations[I];
				foreach (TimePeriod TP1 in aBO1.TimeValidity.ApplicableTimePeriods)

					for (int J = I + 1; J < CurrentCalibrations.Count; J++)
                    {
						CalibrationObject aBO2 = CurrentCalibrations[J];
						foreach (TimePeriod TP2 in aBO2.TimeValidity.ApplicableTimePeriods)
                        {
							if (TP1.EndTime == TP2.StartTime)
                            {
								CalibrationBoundary aCB = new CalibrationBoundary();
								aCB.CalibrationToLeft = aBO1;
								aCB.TimePeriodToLeft = TP1;
								aCB.CalibrationToRight = aBO2;
								aCB.TimePeriodToRight = TP2;
								CBList.Add(aCB);
                            }
							else if (TP2.EndTime == TP1.StartTime)
                            {
								CalibrationBoundary aCB = new CalibrationBoundary();
								aCB.CalibrationToLeft = aBO2;
								aCB.TimePeriodToLeft = TP2;
								aCB.CalibrationToRight = aBO1;
								aCB.TimePeriodToRight = TP1;
								CBList.Add(aCB);
							}
						}
					}
			}			
			return CBList;
		}

		/// <summary>
		/// Matches the setup's unique name case-insensitively and the purpose exactly. The Count/2
		/// value only sets the starting capacity. A null setup gives an empty list.
		/// </summary>
		public List<string> GetCalibrationListForQS(QuantSetup aQS, QuantificationPurpose QuantPurpose)
		{

			if (aQS == null) return new List<String>();
			List<string> CS = new List<string>(CalibrationList.Count / 2);
			for (int I = 0; I < CalibrationList.Count; I++)
			{
				CalibrationObject BO = CalibrationList[I];
				if (BO.QuantSetupName.Equals(aQS.UniqueName, StringComparison.InvariantCultureIgnoreCase) && BO.QuantPurpose == QuantPurpose)
					CS.Add(BO.UniqueName);
			}

			return CS;
		}

		/// <summary>
		/// Uses the same filter as GetCalibrationListForQS but returns the objects instead of their
		/// names.
		/// </summary>
		public List<CalibrationObject> GetCalibrationsForQS(QuantSetup aQS, QuantificationPurpose QuantPurpose)
		{

			if (aQS == null) return new List<CalibrationObject>();
			List<CalibrationObject> CS = new List<CalibrationObject>(CalibrationList.Count / 2);
			for (int I = 0; I < CalibrationList.Count; I++)
			{
				CalibrationObject BO = CalibrationList[I];
				if (BO.QuantSetupName.Equals(aQS.UniqueName, StringComparison.InvariantCultureIgnoreCase) && BO.QuantPurpose == QuantPurpose)
					CS.Add(BO);
			}

			return CS;
		}

		/// <summary>
		/// Every key in ValidKeys gets a list, even an empty one, and calibrations whose key is not
		/// among them are dropped. Lookup relies on MassRatioResultKey's equality and hash code. A
		/// key repeated in ValidKeys has its list replaced before anything is added.
		/// </summary>
		public Dictionary<MassRatioResultKey, List<CalibrationObject>> BinByMassRatioKey(List<MassRatioResultKey> ValidKeys)
		{
			Dictionary<MassRatioResultKey, List<CalibrationObject>> CalibrationObjectsByKey = new Dictionary<MassRatioResultKey, List<CalibrationObject>>(ValidKeys.Count);

			for (int J = 0; J < ValidKeys.Count; J++)
                                        CalibrationObjectsByKey[ValidKeys[J]] = new List<CalibrationObject>();

			for (int I = 0; I < CalibrationList.Count; I++)
			{
				MassRatioResultKey Key = CalibrationList[I].GetMassRatioKey();
				if (CalibrationObjectsByKey.ContainsKey(Key)) CalibrationObjectsByKey[Key].Add(CalibrationList[I]);
			}

			return CalibrationObjectsByKey;
		}
		
		/// <summary>
		/// Unlike GetCalibrationsForQS, this does not filter by quantification purpose. Laser
		/// parameters are checked only when the given parameters, the calibration's parameters and
		/// the mask are all non-null. Otherwise every calibration with a matching setup and key is
		/// kept.
		/// </summary>
		public List<CalibrationObject> GetCalibrationsForRatio(QuantSetup aQS, MassRatioResultKey MassRatioKey, LaserParams someLaserParams, LaserParamsMask ParamsMask)
		{
			if (aQS == null) return new List<CalibrationObject>();
			if (MassRatioKey == null) return new List<CalibrationObject>();
			
			List<CalibrationObject> CS = new List<CalibrationObject>(CalibrationList.Count / 2);
			for (int I = 0; I < CalibrationList.Count; I++)
			{
				CalibrationObject BO = CalibrationList[I];
				if (BO.QuantSetupName.Equals(aQS.UniqueName, StringComparison.InvariantCultureIgnoreCase) && BO.GetMassRatioKey().Equals(MassRatioKey))
                {
					if (someLaserParams != null & BO.LaserParameters != null & ParamsMask != null)
                    {
						if (!BO.LaserParameters.CompareTo(someLaserParams, ParamsMask))
							continue;
                    }
					CS.Add(BO);
				}
			}

			return CS;
		}

		/// <summary>
		/// The reason is logged as a warning after the lock is released.
		/// </summary>
		public void ClearAllCalibrations(string Reason)
		{
			lock (ListLockingObject)
			{
				CalibrationList.Clear();
			}

			LADRlibSystem.AddToSystemLog(ErrorLevel.Lv1_Warning, "All calibrations have been cleared. Reason: " + Reason);
		}

		/// <summary>
		/// Flips whether aTP is excluded for this setup and key, so each call undoes the previous
		/// one.
		/// </summary>
		public void ToggleTimeperiod(QuantSetup aQS, MassRatioResultKey MassRatioKey, TimePeriod aTP)
		{
			if (ExclusionPeriods.IsExcluded(aQS, MassRatioKey, aTP))
				IncludeTimeperiod(aQS, MassRatioKey, aTP);
			else
				ExcludeTimeperiod(aQS, MassRatioKey, aTP);
		}

		/// <summary>
		/// Removes the exclusion, then adds aTP back as an integration period to each calibration
		/// of the same setup and mass ratio whose validity covers it.
		/// </summary>
		public void IncludeTimeperiod(QuantSetup aQS, MassRatioResultKey MassRatioKey, TimePeriod aTP)
		{
			ExclusionPeriods.RemoveExclusionPeriod(aQS, MassRatioKey, aTP);
			for (int I = 0; I < CalibrationList.Count; I++)
			{
				if (CalibrationList[I].QuantSetupName.Equals(aQS.UniqueName, StringComparison.InvariantCultureIgnoreCase) && CalibrationList[I].GetMassRatioKey().Equals(MassRatioKey) && CalibrationList[I].TimeValidity.ValidForTimePeriod(aTP))
					CalibrationList[I].AddIntegrationPeriod(aTP);
			}
		}

		/// <summary>
		/// Mirrors IncludeTimeperiod: records the exclusion and removes aTP from the matching
		/// calibrations' integration periods.
		/// </summary>
		public void ExcludeTimeperiod(QuantSetup aQS, MassRatioResultKey MassRatioKey, TimePeriod aTP)
		{
			ExclusionPeriods.AddExclusionPeriod(aQS, MassRatioKey, aTP);
			for (int I = 0; I < CalibrationList.Count; I++)
			{
				if (CalibrationList[I].QuantSetupName.Equals(aQS.UniqueName, StringComparison.InvariantCultureIgnoreCase) && CalibrationList[I].GetMassRatioKey().Equals(MassRatioKey) && CalibrationList[I].TimeValidity.ValidForTimePeriod(aTP))
					CalibrationList[I].RemoveIntegrationPeriod(aTP);
			}
		}

		/// <summary>
		/// Validates a Calibration list
		/// </summary>
		public bool Validate(out string ErrorMessage)
		{
			//Valid Calibration List
			List<string> BN = new List<string>(CalibrationList.Count);
			// Names compare by case-sensitive ordinal equality, and only the first duplicate found
			// is reported.
			for (int I = 0; I < CalibrationList.Count; I++)
			{
				CalibrationObject BO = CalibrationList[I];
				if (BN.Contains(BO.UniqueName))
				{
					ErrorMessage = "Non unique name in calibration list detected: " + BO.UniqueName;
					return false;
				}
				BN.Add(BO.UniqueName);
			}

			ErrorMessage = "";
			return true;
		}

		/// <summary>
		/// Empties the spans, exclusions and calibrations together under the lock and leaves
		/// FlagForAutoRegeneration as it is.
		/// </summary>
		public void ClearEverything()
		{
			lock (ListLockingObject)
			{
				WorkingTimeSpans.Clear();
				ExclusionPeriods.Clear();
				CalibrationList.Clear();
			}
		}

		public void ClearCalibrationsForQS(QuantSetup aQS, string Reason)
		{
			lock (ListLockingObject)
			{
				List<CalibrationObject> CS = new List<CalibrationObject>();
				// Matches are collected first and removed afterward, because removing inside the
				// index loop would shift later items and skip some of them.
				for (int I = 0; I < CalibrationList.Count; I++)
				{
					CalibrationObject BO = CalibrationList[I];
					if (BO.QuantSetupName.Equals(aQS.UniqueName, StringComparison.InvariantCultureIgnoreCase)) CS.Add(BO);
				}

				foreach (CalibrationObject aBO in CS)
					CalibrationList.Remove(aBO);

				LADRlibSystem.AddToSystemLog(ErrorLevel.Lv1_Warning, "Calibrations have been cleared for QS: \"" + aQS.UniqueName + "\". Reason: " + Reason);
			}
		}
		
		/// <summary>
		/// Removes every calibration with this setup and mass ratio key and logs one warning for
		/// each removed calibration.
		/// </summary>
		public void ClearCalibrationsForMassRatioKey(QuantSetup aQS, MassRatioResultKey MassRatioKey)
		{
			lock (ListLockingObject)
			{
				List<CalibrationObject> CS = new List<CalibrationObject>();
				for (int I = 0; I < CalibrationList.Count; I++)
				{
					CalibrationObject BO = CalibrationList[I];
					if (BO.QuantSetupName.Equals(aQS.UniqueName, StringComparison.InvariantCultureIgnoreCase) && BO.GetMassRatioKey().Equals(MassRatioKey)) CS.Add(BO);
				}

				foreach (CalibrationObject aBO in CS)
				{
					CalibrationList.Remove(aBO);
					LADRlibSystem.AddToSystemLog(ErrorLevel.Lv1_Warning, "Calibration \"" + aBO.UniqueName + "\" has been cleared for " + MassRatioKey.ToString());
				}
			}
		}

		public void ClearCalibrationsContainingMass(Isotope aMass)
		{
			lock (ListLockingObject)
			{
				List<CalibrationObject> CS = new List<CalibrationObject>();
				for (int I = 0; I < CalibrationList.Count; I++)
				{
					CalibrationObject BO = CalibrationList[I];
					// A calibration is removed if either mass of its measured ratio equals aMass.
					// The non-short-circuit | evaluates both Equals calls.
					if (BO.MeasuredRatio.Mass1.Equals(aMass) | BO.MeasuredRatio.Mass2.Equals(aMass)) CS.Add(BO);
				}

				foreach (CalibrationObject aBO in CS)
				{
					CalibrationList.Remove(aBO);
					LADRlibSystem.AddToSystemLog(ErrorLevel.Lv1_Warning, "Calibration \"" + aBO.UniqueName + "\" has been cleared because it contains mass " + aMass.ToString());
				}
			}
		}

		/// <summary>
		/// Returns false and changes nothing when the period is already present or overlaps an
		/// existing span, so working spans stay disjoint. The list is sorted after each add.
		/// </summary>
		public bool AddWorkingTimePeriod(TimePeriod NewTimeperiodValue, string TimePeriodSRMName)
		{
			//Ensure not exists, not intersects
			if (WorkingTimeSpans.Contains(NewTimeperiodValue)) return false;
			for (int I = 0; I < WorkingTimeSpans.Count; I++)
				if (WorkingTimeSpans[I].Intersects(NewTimeperiodValue)) return false;

			WorkingTimeSpans.Add(NewTimeperiodValue);
			WorkingTimeSpans.Sort();

			//Add to Calibrations, applicable only
			for (int I = 0; I < CalibrationList.Count; I++)
			{
				CalibrationObject aBO = CalibrationList[I];
				// Only calibrations for the named reference material whose validity covers the new
				// span take it as an integration period.
				if (aBO.StandardReferenceMaterial == TimePeriodSRMName && aBO.TimeValidity.ValidForTimePeriod(NewTimeperiodValue)) aBO.AddIntegrationPeriod(NewTimeperiodValue);
			}

			FlagForAutoRegeneration = true;
			return true;
		}

		/// <summary>
		/// Replaces the first working span that equals OldTP under ==, then renames the period in
		/// every calibration's integration periods and in the exclusion set. If no span matches,
		/// the calibrations and exclusions are still updated.
		/// </summary>
		public void UpdateWorkingTimePeriod(TimePeriod OldTP, TimePeriod NewTP)
		{
			for (int I = 0; I < WorkingTimeSpans.Count; I++)
				if (WorkingTimeSpans[I] == OldTP)
				{
					WorkingTimeSpans[I] = NewTP;
					break;
				}

			for (int I = 0; I < CalibrationList.Count; I++)
				CalibrationList[I].UpdateIntegrationPeriod(OldTP, NewTP);

			ExclusionPeriods.UpdateExclusionPeriod(OldTP, NewTP);

			FlagForAutoRegeneration = true;
		}

		/// <summary>
		/// Calibrations left with no integration periods after the removal are dropped from the
		/// list, and then the exclusions for aTP are removed.
		/// </summary>
		public void RemoveWorkingTimePeriod(TimePeriod aTP)
		{
			//Remove from Working spans
			if (WorkingTimeSpans.Contains(aTP)) WorkingTimeSpans.Remove(aTP);

			//Remove from Calibrations
			List<CalibrationObject> BOtoremove = new List<CalibrationObject>();

			for (int I = 0; I < CalibrationList.Count; I++)
			{
				CalibrationObject aBO = CalibrationList[I];
				aBO.RemoveIntegrationPeriod(aTP);
				if (aBO.IntegrationPeriods.Count <= 0) BOtoremove.Add(aBO);
			}

			foreach (CalibrationObject aBO in BOtoremove)
				CalibrationList.Remove(aBO);

			ExclusionPeriods.RemoveExclusionPeriod(aTP);

			FlagForAutoRegeneration = true;
		}

		/// <summary>
		/// Moves the shared boundary between a left calibration, whose TP1 ends there, and a right
		/// one, whose TP2 starts there, to NewBoundary. A boundary inside an avoidance period (the
		/// working spans when none are given) snaps to that period's nearer end. For a span 10–20,
		/// a request of 12 becomes 10 when ClosestToStart reports the start. All edits are made on
		/// clones. The originals are replaced at their list positions only when both clones keep at
		/// least one integration period; otherwise null is returned.
		/// </summary>
		public CalibrationBoundary ShiftCalibrationBoundary(CalibrationObject OriginalCalObj1, TimePeriod TP1, CalibrationObject OriginalCalObj2, TimePeriod TP2, double NewBoundary, List<TimePeriod> AvoidancePeriods)
		{

			if (AvoidancePeriods == null || AvoidancePeriods.Count <= 0)
				AvoidancePeriods = WorkingTimeSpans;

			//shift to the closest time span end point ensuring no elements of AvoidancePeriods is contained in the 
			foreach (TimePeriod TPavoid in AvoidancePeriods)
				if (TPavoid.Contains(NewBoundary))
				{
					if (TPavoid.ClosestToStart(NewBoundary))
					{
						NewBoundary = TPavoid.StartTime;
						break;
					}
					else
					{
						NewBoundary = TPavoid.EndTime;
						break;
					}
				}

			//Clone both
			CalibrationObject BON1 = OriginalCalObj1.Clone();
			CalibrationObject BON2 = OriginalCalObj2.Clone();

			//shift left timeperiod
			List<TimePeriod> TPL1 = BON1.TimeValidity.GetApplicableTimePeriods();
			List<TimePeriod> TPL2 = BON2.TimeValidity.GetApplicableTimePeriods();

			TimePeriod newTP1 = TP1;
			foreach (TimePeriod TP in TPL1)
				if (TP.Equals(TP1))
				{
					TP.EndTime = NewBoundary;
					newTP1 = TP;
					break;
				}

			TimePeriod newTP2 = TP2;
			foreach (TimePeriod TP in TPL2)
				if (TP.Equals(TP2))
				{
					TP.StartTime = NewBoundary;
					newTP2 = TP;
					break;
				}

			//Shift integration times, pushing unused start into right side, unused end into left side.  Don't allow emptying a calibration
			BON1.TimeValidity.SetTimePeriods(TPL1);
			BON2.TimeValidity.SetTimePeriods(TPL2);
			// Integration periods that fall outside a clone's new validity move to the other
			// clone. Looping backward keeps RemoveAt from shifting entries not yet visited.
			for (int I = BON1.IntegrationPeriods.Count - 1; I >= 0; I--)
				if (!BON1.TimeValidity.ValidForTimePeriod(BON1.IntegrationPeriods[I]))
				{
					BON2.IntegrationPeriods.Add(BON1.IntegrationPeriods[I]);
					BON1.IntegrationPeriods.RemoveAt(I);
				}

			for (int I = BON2.IntegrationPeriods.Count - 1; I >= 0; I--)
				if (!BON2.TimeValidity.ValidForTimePeriod(BON2.IntegrationPeriods[I]))
				{
					BON1.IntegrationPeriods.Add(BON2.IntegrationPeriods[I]);
					BON2.IntegrationPeriods.RemoveAt(I);
				}

			// Returning here leaves CalibrationList untouched, because the originals have not been
			// replaced yet.
			if (BON1.IntegrationPeriods.Count <= 0) return null;
			if (BON2.IntegrationPeriods.Count <= 0) return null;


			BON1.IntegrationPeriods.Sort();
			BON2.IntegrationPeriods.Sort(); //To avoid utterly weird looking storage and FIFO tests

			//Cleanup
			BON1.TimePeriodsChanged();
			BON2.TimePeriodsChanged();
			BON1.SetName("");
			BON2.SetName("");

			// Runs only in development builds: the first validity periods of the two clones must
			// meet at the boundary.
			if (LADRlibSystem.DEVELOPMENT_VERSION)
				if (BON1.TimeValidity.ApplicableTimePeriods[0].EndTime != BON2.TimeValidity.ApplicableTimePeriods[0].StartTime)
					throw new Exception("Failure in shift calibration boundary.");

			// Replacing by index keeps each calibration at its original position in the list.
			CalibrationList[CalibrationList.IndexOf(OriginalCalObj1)] = BON1;
			CalibrationList[CalibrationList.IndexOf(OriginalCalObj2)] = BON2;

			CalibrationBoundary newBoundary = new CalibrationBoundary();
			newBoundary.CalibrationToLeft = BON1;
			newBoundary.CalibrationToRight = BON2;
			newBoundary.TimePeriodToLeft = newTP1;
			newBoundary.TimePeriodToRight = newTP2;
			return newBoundary;
		}

		/// <summary>
		/// Splits this calibration object at the time point supplied, moving the later
		/// integration periods into a new calibration object.
		/// </summary>
		public void TimeSplitCalibration(CalibrationObject aCalObj, double SplitPoint)
        {
			//shift to the closest time span end point
			foreach (TimePeriod TP in WorkingTimeSpans)
				if (TP.Contains(SplitPoint))
				{
					// A split point inside a working span moves just outside it, 0.01 before the
					// start or 0.01 after the end. With a span 10–20 and a split at 12, the split
					// becomes 9.99 if ClosestToStart reports the start.
					if (TP.ClosestToStart(SplitPoint))
					{
						SplitPoint = TP.StartTime - 0.01;
						break;
					}
					else
					{
						SplitPoint = TP.EndTime + 0.01;
						break;
					}
				}


			// The split point, after snapping, must lie inside the calibration's validity.
			if (!aCalObj.TimeValidity.ValidForTimePoint(SplitPoint))
			{
				throw new Exception("Unable to split Calibration at invalid timepoint.");
			}

			// The clone starts with no integration periods and no validity periods, and LazyAdd
			// gives it a unique name later.
			CalibrationObject newCalObj = aCalObj.Clone();
			newCalObj.IntegrationPeriods.Clear();
			newCalObj.TimeValidity.ClearApplicability();

			//move integration points
			for (int I = aCalObj.IntegrationPeriods.Count - 1; I >= 0; I--)
			{
				// An integration period that contains the split point makes the split fail.
				if (aCalObj.IntegrationPeriods[I].Contains(SplitPoint))
					throw new Exception("Unable to split Calibration inside working time period.");

				// Integration periods that start after the split move to the new object. The
				// backward loop keeps RemoveAt from disturbing the entries not yet visited.
				if (aCalObj.IntegrationPeriods[I].StartTime > SplitPoint)
				{
					newCalObj.AddIntegrationPeriod(aCalObj.IntegrationPeriods[I]);
					aCalObj.IntegrationPeriods.RemoveAt(I);
				}
			}

			//Nothing left over case
			if (newCalObj.IntegrationPeriods.Count <= 0) return;

			//Everything left over
			if (aCalObj.IntegrationPeriods.Count <= 0)
			{
				// Every period lay after the split, so they are all put back and sorted, and no
				// split is made.
				aCalObj.IntegrationPeriods.AddRange(newCalObj.IntegrationPeriods);
				aCalObj.IntegrationPeriods.Sort();
				return;
			}


			List<TimePeriod> OldTP = aCalObj.TimeValidity.GetApplicableTimePeriods();
			// The scan runs from the latest validity period backward. Every period that lies after
			// the split point moves to the new object, and the scan stops once the period holding
			// the split point has been split.
			for (int I = OldTP.Count - 1; I >= 0; I--)
			{

				//Is time period completely contained?
				if (OldTP[I].Contains(SplitPoint))
				{
					// The containing period is cut at the split point. For example, 0–30 split at
					// 9.99 keeps 0–9.99 and moves 9.99–30 to the new object.
					TimePeriod TP1 = new TimePeriod(OldTP[I].StartTime, SplitPoint);
					TimePeriod TP2 = new TimePeriod(SplitPoint, OldTP[I].EndTime);
					OldTP[I] = TP1;
					newCalObj.TimeValidity.AddTimePeriod(TP2);

					break;
				}

				//Is time period right of the split
				if (OldTP[I].StartTime > SplitPoint)
				{
					newCalObj.TimeValidity.AddTimePeriod(OldTP[I]);
					OldTP.RemoveAt(I); //Keep checking, earlier periods may also lie right of the split
				}
			}
			newCalObj.TimeValidity.Sort();

			//Setup Calibrations
			aCalObj.TimeValidity.SetTimePeriods(OldTP);
			newCalObj.DisplayColour = new Colour(true);

			aCalObj.TimePeriodsChanged();
			newCalObj.TimePeriodsChanged();
			// LazyAdd appends the new calibration and adds a _N suffix when its name is already
			// taken.
			LazyAdd(newCalObj);

		}

		//------------------------------ Manipulation Functions

		public List<string> GetUniqueNameList()
		{

			// Returns the unique names in list order.
			List<string> BayOrderingNameList = new List<string>(CalibrationList.Count);
			for (int I = 0; I < CalibrationList.Count; I++)
				BayOrderingNameList.Add(CalibrationList[I].UniqueName);
			return BayOrderingNameList;
		}

		/// <summary>
		/// Adds under the lock, keeping the name if it is free and otherwise appending the smallest
		/// free _N suffix. If Cal and Cal_1 exist, a new Cal becomes Cal_2. It throws after 10000
		/// tries.
		/// </summary>
		public void LazyAdd(CalibrationObject CalibrationToAdd)
		{
			lock (ListLockingObject)
			{//Force unique name

				//do we need a new one?
				if (CheckName(CalibrationToAdd.UniqueName))
				{
					CalibrationList.Add(CalibrationToAdd);
					return;
				}

				//Do new name
				int Counter = 1;
				while (!CheckName(CalibrationToAdd.UniqueName + "_" + Counter.ToString()))
				{
					Counter++;
					if (Counter > 10000) throw new Exception("Counter reached 10000 when trying to determine unique name.");
				}
				CalibrationToAdd.UniqueName = CalibrationToAdd.UniqueName + "_" + Counter.ToString();
				CalibrationList.Add(CalibrationToAdd);
			}
		}

		/// <summary>
		/// Removing the object first stops LazyAdd from counting it as the holder of its own new
		/// name. The object ends up at the end of the list.
		/// </summary>
		public void SetName(CalibrationObject aCalObj, string SourceDescription)
		{
			CalibrationList.Remove(aCalObj);
			aCalObj.SetName(SourceDescription);
			LazyAdd(aCalObj);
		}

		/// <summary>
		/// Sets the unique name to UpdatedName if acceptable (not empty and not already taken)
		/// </summary>
		public bool UpdateName(string OldName, string NewName)
        {

			// Blank names are rejected, and an unchanged name succeeds without a lookup. Unlike
			// LazyAdd, this refuses a taken name instead of adding a suffix.
			if (string.IsNullOrEmpty(NewName) | string.IsNullOrWhiteSpace(NewName))
				return false;

			if (OldName == NewName)
				return true;

			CalibrationObject calObj = GetByName(OldName);
			if (calObj == null)
				return false;
			if (!CheckName(NewName))
				return false;

			calObj.UniqueName = NewName;
			return true;
        }

		/// <summary>
		/// A name is free when it is not blank and matches no calibration's unique name by
		/// case-sensitive comparison, while setup names elsewhere compare case-insensitively.
		/// </summary>
		public bool CheckName(string ProposedName)
		{
			if (string.IsNullOrEmpty(ProposedName) | string.IsNullOrWhiteSpace(ProposedName))
				return false;

			for (int I = 0; I < CalibrationList.Count; I++)
				if (CalibrationList[I].UniqueName == ProposedName)
					return false;

			return true;
		}

		public CalibrationObject GetByName(string Name)
		{
			// Blank names return null; otherwise the first exact match is returned.
			if (string.IsNullOrEmpty(Name) | string.IsNullOrWhiteSpace(Name)) return null;
			for (int I = 0; I < CalibrationList.Count; I++)
				if (CalibrationList[I].UniqueName == Name)
					return CalibrationList[I];
			return null;
		}

		/// <summary>
		/// XmlSerializer calls ShouldSerialize methods named after members, so empty lists, an
		/// empty exclusion set and a false flag are left out of the output. On reading, the field
		/// initializers supply the empty defaults.
		/// </summary>
		public bool ShouldSerializeWorkingTimeSpans()
		{
			return (WorkingTimeSpans != null && WorkingTimeSpans.Count > 0);
		}

		public bool ShouldSerializeExclusionPeriods()
		{
			return (ExclusionPeriods != null && !ExclusionPeriods.IsEmpty());
		}

		public bool ShouldSerializeCalibrationList()
		{
			return (CalibrationList != null && CalibrationList.Count > 0);
		}

		public bool ShouldSerializeFlagForAutoRegeneration()
		{
			return FlagForAutoRegeneration == true;
		}
	}
	}
