using System.Collections.Generic;

using LADRlib.Chem;
using LADRlib.LogBook;
using System.Xml.Serialization;

namespace LADRlib.InterferenceTable
{
    [System.Serializable]
    public class ProjectInterferenceTable
    {
        public List<InterferenceTableObject> TableOfInterferences = new List<InterferenceTableObject>();

        public ProjectInterferenceTable() { }

        /// <summary>
        /// The two oxide entries a new profile starts with, for example Ca43 getting 1e-5 of the
        /// Al27 count rate. Not done by the constructor, which the XML reader also calls, so the
        /// entries would come back once more with every load.
        /// </summary>
        public void AddDefaultEntries()
        {
            InterferenceTableObject newEntry;
            
            newEntry = new InterferenceTableObject();
            newEntry.BaseProductionRate = 1e-5d;
            newEntry.MassAndSymbol = new Isotope(ElementSymbol.Ca, 43);
            newEntry.SourceMassAndSymbol = new Isotope(ElementSymbol.Al, 27);
            newEntry.TypeOfInterference = InterferenceType.oxide;
            TableOfInterferences.Add(newEntry);

            newEntry = new InterferenceTableObject();
            newEntry.BaseProductionRate = 6e-6d;
            newEntry.MassAndSymbol = new Isotope(ElementSymbol.Co, 59);
            newEntry.SourceMassAndSymbol = new Isotope(ElementSymbol.Ca, 43);
            newEntry.TypeOfInterference = InterferenceType.oxide;
            TableOfInterferences.Add(newEntry);
        }

        public ProjectInterferenceTable Clone()
        {
            ProjectInterferenceTable ans = new ProjectInterferenceTable();
            ans.TableOfInterferences.Clear();
            for (int i = 0; i < TableOfInterferences.Count; i++)
            {
                ans.TableOfInterferences.Add(TableOfInterferences[i].Clone());
            }

            return ans;
        }

        public void CreateProjectTable(Profile WorkingProfile, Project WorkingProject)
        {
            WorkingProject.InterferenceTable = WorkingProfile.InterferenceTable.Clone();
        }

        /// <summary>
        /// Sets warning flags on analysis results that are above detection when the predicted
        /// interference count rate is large next to the measured signal.
        /// </summary>
        public void ApplyInterfernceCheck(Project WorkingProject)
        {
            double thresholdMultiplier = WorkingProject.Options.GetOption("Quant.InterferenceTable.WarningThresholdMultiplier").DoubleValue;

            foreach (KeyValuePair<string, LADRlib.Analysis.QuantResultObjectRow> ResultsRow in WorkingProject.QuantResults.ResultStore)
            {
                List<LADRlib.Analysis.QuantResultObject> MassResults = ResultsRow.Value.GetAllResults();

                for (int a = 0; a < MassResults.Count; a++)
                {
                    LADRlib.Analysis.QuantResultObject MassResult = MassResults[a];
                    // Results already in error or below detection are skipped and keep their flags
                    // unchanged.
                    if (MassResult.ContainsError() || MassResult.IsBelowDetection()) continue;
                    if (MassResult.QuantPurpose != Analysis.QuantificationPurpose.TraceElementAnalysis) continue;

                    double InterferingCountRate = 0;
                    LADRlib.Chem.Isotope DesiredMass = MassResult.RatioKeyLookup.Mass;

                    for (int i = 0; i < TableOfInterferences.Count; i++)
                    {
                        // Only masses measured in the project count; an undefined source mass adds
                        // nothing.
                        if ((TableOfInterferences[i].MassAndSymbol == DesiredMass) && (WorkingProject.ProjectData.IsMassDefined(TableOfInterferences[i].SourceMassAndSymbol)))
                        {
                            double tempcps = 0;
                            tempcps = TableOfInterferences[i].BaseProductionRate;
                            // Predicted interference equals the rate times the mean source cps
                            // over the same integration periods, for example 1e-5 × 2,000,000 cps
                            // gives 20 cps.
                            tempcps *= WorkingProject.ProjectData.GetMassDataList(TableOfInterferences[i].SourceMassAndSymbol).GetStats(MassResult.TheAnalysisLogEntry.IntegrationPeriods).Stats_CPS.Mean;

                            // A negative mean after background would otherwise lower the sum, so
                            // it is clamped to zero.
                            if (tempcps < 0) tempcps = 0;
                            InterferingCountRate += tempcps;
                        }
                    }

                    // Checks the multiplied rate first; for example with a multiplier of 10, 20
                    // cps of interference against a 150 cps signal raises the warning. The plain
                    // comparison below runs on its own as well.
                    if ((InterferingCountRate * thresholdMultiplier) > MassResult.NDSS.Mean_MassA_FullTerm_CPS)
                    {
                        MassResult.DetectionLimitInterferenceWarning = true;
                    }
                    if (InterferingCountRate > MassResult.NDSS.Mean_MassA_FullTerm_CPS)
                    {
                        //This next step is based on the idea that DL_cps < DL_counts if t_bkg < t_integration.
                        //So if DL_counts was valid, then it can't be larger than DL_cps. If DL_cps < interference... then DL_counts & DL_cps are too small
                        double dl_ratio = MassResult.UncorrectedDetectionLimit / MassResult.UncorrectedDetectionLimitCPS_MassA;
                        MassResult.DetectionLimitSetByInterferences = true;
                    }
                }
            }
        }
    }
}
