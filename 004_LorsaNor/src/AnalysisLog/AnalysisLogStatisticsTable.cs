/*
 * Shows summary statistics for the analysis log's integration periods in two stacked
 * ObjectListViews. The upper table has one row per named statistic, pooled for each mass over
 * every integration period of every analysis log entry. The lower table has one row per log
 * entry's total integration span and shows, per mass, whichever statistic is selected in the upper
 * table. InitControl must run first: it stores the project, adds one mass column to each table and
 * builds both tables. Selecting an upper row recomputes the lower table, and horizontal scrolling
 * is mirrored between the two. Right-clicking a mass cell stores its raw counts in the context
 * menu, whose click opens a StatisticsExplorer dialog.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LorsaNor.Helpers;

namespace LorsaNor.AnalysisLog
{
	/// <summary>
	/// A control that holds summary statistics tables for the integration periods of the analysis log
	/// </summary>
	public partial class AnalysisLogStatisticsTable : UserControl
	{
		#region Internals and Supporting Classes (object lists for ObjectListView, helpers

		/// <summary>
		/// Set only by InitControl; BuildTables, UpdateTimeperiodTable, the value getters and the
		/// right-click handlers all dereference it, so none of them can run before InitControl.
		/// </summary>
		private LADRlib.Project WorkingProject;

		/// <summary>
		/// Rows of the upper table in display order; replaced on each BuildTables call.
		/// </summary>
		private List<StatsObjectRow> StatsRowObjects;

		/// <summary>
		/// Rows of the lower table, one per analysis log entry in AnalysisList order; replaced on
		/// each BuildTables call.
		/// </summary>
		private List<TimePeriodObjectRow> TimePeriodRowObjects;

		/// <summary>
		/// One cell of the upper table: the isotope that a column is tagged with, paired with the
		/// value shown under it.
		/// </summary>
		private class StatsElementValue
		{
			public LADRlib.Chem.Isotope Element;
			public LADRlib.MathLib.Value Number;
			public StatsElementValue(LADRlib.Chem.Isotope _Element, LADRlib.MathLib.Value _Number)
			{
				Element = _Element;
				Number = _Number;
			}
			/// <summary>
			/// Wraps a plain double in a Value so that both constructors store the same type.
			/// </summary>
			public StatsElementValue(LADRlib.Chem.Isotope _Element, double _Number)
			{
				Element = _Element;
				Number = new LADRlib.MathLib.Value(_Number);
			}
		}

		/// <summary>
		/// Name is both the text of the upper table's Statistic column and the key matched by the
		/// switch statements in BuildTables and UpdateTimeperiodTable. Renaming a row without
		/// changing both switch statements leaves that row without values.
		/// </summary>
		private class StatsObjectRow
		{
			public string Name;
			/// <summary>
			/// Holds at most one entry per mass, added in ListOfMasses order; masses with no pooled
			/// data get no entry.
			/// </summary>
			public List<AnalysisLogStatisticsTable.StatsElementValue> Stats = new List<StatsElementValue>();
			public StatsObjectRow(string _Name)
			{
				Name = _Name;
			}
		}

		/// <summary>
		/// StartTime and EndTime bound the data queried for the row's masses. Label, IconImageIndex
		/// and Icon stay at their defaults when no logbook sample contains the span.
		/// </summary>
		private class TimePeriodObjectRow
		{
			public string Label;
			public double StartTime;
			public double EndTime;
			public double TotalTimeSpan;
			public int IconImageIndex;
			public System.Drawing.Image Icon;

			/// <summary>
			/// Empties the per-mass values so that a statistic left over from the previous
			/// selection cannot remain in a cell.
			/// </summary>
			public void Clear()
			{
				Stats.Clear();
			}


			/// <summary>
			/// Overwrites any value already stored for this isotope.
			/// </summary>
			public void SetValue(LADRlib.Chem.Isotope Element, double Val)
			{
				Stats[Element] = Val;
			}

			/// <summary>
			/// NaN stands for "no value", both for a null isotope and for an isotope never set
			/// since the last Clear.
			/// </summary>
			public double GetValue(LADRlib.Chem.Isotope Element)
			{
				if (Element == null)
					return double.NaN;
				if (Stats.ContainsKey(Element))
					return Stats[Element];
				else
					return double.NaN;
			}

			private Dictionary<LADRlib.Chem.Isotope, double> Stats = new Dictionary<LADRlib.Chem.Isotope, double>();

			public TimePeriodObjectRow() { }
			public TimePeriodObjectRow(string _Label)
			{
				Label = _Label;
			}
		}

		#endregion
		#region GUI control codes

		public AnalysisLogStatisticsTable()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Must be called once per project before anything else uses the control; calling it again
		/// would append a second set of mass columns.
		/// </summary>
		public void InitControl(LADRlib.Project _WorkingProject)
		{
			WorkingProject = _WorkingProject;
			GUIHelpers.ConfigureTimeColumn(olvColumn1);
			GUIHelpers.ConfigureTimeColumn(olvColumn2);
			GUIHelpers.ConfigureTimeColumn(olvColumn3);

			//setup the images, for display later against samples in rows.
			BGStats_TimeperiodList.SmallImageList = GUIHelpers.SampleTypeImageList();

			// Each mass gets one column in each table, added in the same order, so mass columns
			// line up vertically once MatchTables has run. The column is declared inside the loop,
			// so each AspectGetter closure reads its own column's Tag rather than the last one.
			foreach (LADRlib.Chem.Isotope Mass in WorkingProject.ProjectData.ListOfMasses)
			{
				BrightIdeasSoftware.OLVColumn ANewColumn = new BrightIdeasSoftware.OLVColumn();
				ANewColumn.Text = Mass.ToString();
				ANewColumn.IsEditable = false;
				ANewColumn.Tag = Mass;
				ANewColumn.AspectGetter = delegate (object x) { return this.StatisticsValueGetter(ANewColumn, x); };
				ANewColumn.MinimumWidth = 60;
				GUIHelpers.ConfigureCountsColumn(ANewColumn);

				BGStats_TimeperiodList.AllColumns.Add(ANewColumn);


				BrightIdeasSoftware.OLVColumn ANewStatsColumn = new BrightIdeasSoftware.OLVColumn();
				ANewStatsColumn.Text = Mass.ToString();
				ANewStatsColumn.IsEditable = false;
				ANewStatsColumn.Tag = Mass;
				ANewStatsColumn.AspectGetter = delegate (object x) { return this.BulkStatisticsValueGetter(ANewStatsColumn, x); };
				ANewStatsColumn.MinimumWidth = 60;
				GUIHelpers.ConfigureCountsColumn(ANewStatsColumn);

				BGStats_StatisticList.AllColumns.Add(ANewStatsColumn);
			}


			// AllColumns was changed, so the visible columns must be rebuilt before the new mass
			// columns appear.
			BGStats_TimeperiodList.RebuildColumns();
			BGStats_StatisticList.RebuildColumns();

			MatchTables();

			BuildTables();

			// Selecting the first row ("Number of Datapoints") raises SelectionChanged, which
			// refills the lower table for that statistic.
			BGStats_StatisticList.SelectedIndex = 0;
		}

		#endregion
		#region Work and Display Code

		/// <summary>
		/// Makes the upper table's single Statistic column as wide as the lower table's four fixed
		/// columns, so both tables' mass columns start at the same x. For example, widths of 120,
		/// 60, 60 and 60 give 302, with the extra 2 added.
		/// </summary>
		public void MatchTables()
		{
			olvColumn8.Width = olvColSampleName.Width + olvColumn1.Width + olvColumn2.Width + olvColumn3.Width + 2;
		}

		/// <summary>
		/// The row order of the upper table comes from the order of these Add calls, and each name
		/// must match a case label below.
		/// </summary>
		public void BuildTables()
		{
			StatsRowObjects = new List<StatsObjectRow>();
			StatsRowObjects.Add(new StatsObjectRow("Number of Datapoints"));
			StatsRowObjects.Add(new StatsObjectRow("Counts: Mean"));
			StatsRowObjects.Add(new StatsObjectRow("Counts: Standard Deviation"));
			StatsRowObjects.Add(new StatsObjectRow("Counts: RSD(%)"));
			StatsRowObjects.Add(new StatsObjectRow("Counts: Error in Mean"));
			StatsRowObjects.Add(new StatsObjectRow("Counts: Relative Error in Mean (%)"));
			StatsRowObjects.Add(new StatsObjectRow("Counts: Maximum Value"));
			StatsRowObjects.Add(new StatsObjectRow("Counts: Minimum Value"));
			StatsRowObjects.Add(new StatsObjectRow("CPS: Mean"));
			StatsRowObjects.Add(new StatsObjectRow("CPS: Standard Deviation"));
			StatsRowObjects.Add(new StatsObjectRow("CPS: RSD(%)"));
			StatsRowObjects.Add(new StatsObjectRow("CPS: Error in Mean"));
			StatsRowObjects.Add(new StatsObjectRow("CPS: Relative Error in Mean (%)"));
			StatsRowObjects.Add(new StatsObjectRow("CPS: Maximum Value"));
			StatsRowObjects.Add(new StatsObjectRow("CPS: Minimum Value"));

			// For each mass, the data of every integration period of every log entry is pooled
			// into one list, and the statistics are taken over that pool.
			foreach (LADRlib.Chem.Isotope Mass in WorkingProject.ProjectData.ListOfMasses)
			{
				LADRlib.Data.DataList WorkingData = new LADRlib.Data.DataList();

				foreach (LADRlib.Analysis.AnalysisLogEntry AnalysisEntry in WorkingProject.AnalysisLog.AnalysisList)
				{
					foreach (LADRlib.MathLib.TimePeriod BP in AnalysisEntry.IntegrationPeriods)
					{
						WorkingData.Add(WorkingProject.ProjectData.GetMassDataList(Mass, BP.StartTime, BP.EndTime).MassData);
					}
				}


				// A mass whose pool is empty gets no entry in any row, so
				// BulkStatisticsValueGetter shows -1.0 for it.
				if (WorkingData.Count > 0)
				{
					foreach (StatsObjectRow SR in StatsRowObjects)
					{
						switch (SR.Name)
						{
							// The datapoint count is the size of the pooled MassData; every other
							// case reads the Counts or CPS statistics of the same pool.
							case "Number of Datapoints": SR.Stats.Add(new StatsElementValue(Mass, (double)WorkingData.MassData.Count)); break;
							case "Counts: Maximum Value": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_Counts.Max)); break;
							case "Counts: Minimum Value": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_Counts.Min)); break;
							case "Counts: Mean": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_Counts.Mean)); break;
							case "Counts: Standard Deviation": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_Counts.StandardDeviation)); break;
							case "Counts: RSD(%)": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_Counts.RelativeStandardDeviation)); break;
							case "Counts: Error in Mean": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_Counts.StandardErrorInMean)); break;
							case "Counts: Relative Error in Mean (%)": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_Counts.RelativeStandardErrorInMean)); break;
							case "CPS: Maximum Value": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_CPS.Max)); break;
							case "CPS: Minimum Value": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_CPS.Min)); break;
							case "CPS: Mean": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_CPS.Mean)); break;
							case "CPS: Standard Deviation": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_CPS.StandardDeviation)); break;
							case "CPS: RSD(%)": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_CPS.RelativeStandardDeviation)); break;
							case "CPS: Error in Mean": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_CPS.StandardErrorInMean)); break;
							case "CPS: Relative Error in Mean (%)": SR.Stats.Add(new StatsElementValue(Mass, WorkingData.GetStats().Stats_CPS.RelativeStandardErrorInMean)); break;
						}
					}
				}
			} //end foreach (Isotope Mass in WorkingProject.ProjectData.ListOfMasses)


			// Each log entry becomes a single lower-table row spanning its total integration span,
			// not one row per integration period.
			TimePeriodRowObjects = new List<TimePeriodObjectRow>();

			foreach (LADRlib.Analysis.AnalysisLogEntry AnalysisEntry in WorkingProject.AnalysisLog.AnalysisList)
			{
				TimePeriodObjectRow Temp = new TimePeriodObjectRow();
				Temp.StartTime = AnalysisEntry.GetTotalIntegrationSpan().StartTime;
				Temp.EndTime = AnalysisEntry.GetTotalIntegrationSpan().EndTime;
				Temp.TotalTimeSpan = AnalysisEntry.GetTotalIntegrationSpan().TotalTimeSpan;
				// The sample label and icon come from the logbook sample that contains the span;
				// when there is none, the row keeps a null label and no icon.
				LADRlib.LogBook.LogBookEntry LookupEntry = WorkingProject.LogBookLedger.GetContainingSample(AnalysisEntry.GetTotalIntegrationSpan());
				if (LookupEntry != null)
				{
					Temp.Label = LookupEntry.SampleName;
					Temp.IconImageIndex = (LADRlib.LogBook.LogBookTypeHelper.LogBookTypeToIndex(LookupEntry.MasterLogBookEntryType));
					Temp.Icon = GUIHelpers.GetComboIcon(LookupEntry.LogBookEntryType);
				}

				TimePeriodRowObjects.Add(Temp);		//add a reference to it in the holder for ordered objects in the tables
			}

			BGStats_TimeperiodList.SetObjects(TimePeriodRowObjects);

			// The lower table's objects must be set and their spans filled before
			// UpdateTimeperiodTable fills in the per-mass values.
			UpdateTimeperiodTable();

			BGStats_StatisticList.SetObjects(StatsRowObjects);


		}

		/// <summary>
		/// Recomputes every cell of the lower table for the statistic named by the upper table's
		/// selected row, querying each mass over each row's span. With no selection, the fallback
		/// "Mean" matches no case label, so the rows stay cleared and every mass cell reads NaN.
		/// </summary>
		public void UpdateTimeperiodTable()
		{
			foreach (TimePeriodObjectRow Row in TimePeriodRowObjects)
				Row.Clear();


			foreach (LADRlib.Chem.Isotope Mass in WorkingProject.ProjectData.ListOfMasses)
			{
				foreach (TimePeriodObjectRow TimePeriod in TimePeriodRowObjects)
				{
					LADRlib.Data.DataList ListOfValues = WorkingProject.ProjectData.GetMassDataList(Mass, TimePeriod.StartTime, TimePeriod.EndTime);

					string ValueSummed = "Mean";
					if (BGStats_StatisticList.SelectedObject != null)
						ValueSummed = ((StatsObjectRow)BGStats_StatisticList.SelectedObject).Name;
					switch (ValueSummed)
					{
						case "Number of Datapoints": TimePeriod.SetValue(Mass, ListOfValues.MassData.Count); break;
						case "Counts: Maximum Value": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_Counts.Max); break;
						case "Counts: Minimum Value": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_Counts.Min); break;
						case "Counts: Standard Deviation": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_Counts.StandardDeviation); break;
						case "Counts: RSD(%)": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_Counts.RelativeStandardDeviation); break;
						case "Counts: Error in Mean": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_Counts.StandardErrorInMean); break;
						case "Counts: Relative Error in Mean (%)": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_Counts.RelativeStandardErrorInMean); break;
						case "Counts: Mean": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_Counts.Mean); break;
						case "CPS: Maximum Value": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_CPS.Max); break;
						case "CPS: Minimum Value": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_CPS.Min); break;
						case "CPS: Standard Deviation": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_CPS.StandardDeviation); break;
						case "CPS: RSD(%)": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_CPS.RelativeStandardDeviation); break;
						case "CPS: Error in Mean": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_CPS.StandardErrorInMean); break;
						case "CPS: Relative Error in Mean (%)": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_CPS.RelativeStandardErrorInMean); break;
						case "CPS: Mean": TimePeriod.SetValue(Mass, ListOfValues.GetStats().Stats_CPS.Mean); break;

					}
				}
			}


			// BuildList(true) redraws the changed values while keeping the list's selection and
			// scroll state.
			if (BGStats_TimeperiodList != null && !BGStats_TimeperiodList.IsDisposed)
				BGStats_TimeperiodList.BuildList(true);

		}

		/// <summary>
		/// The column's Tag holds the isotope set in InitControl, and o is a lower-table row.
		/// </summary>
		internal double StatisticsValueGetter(OLVColumn col, object o)
		{
			TimePeriodObjectRow TPOR = (TimePeriodObjectRow)o;
			LADRlib.Chem.Isotope WorkingMass = (LADRlib.Chem.Isotope)col.Tag;

			return TPOR.GetValue(WorkingMass);
		}

		private void BackgroundStatisticsTable_Resize(object sender, EventArgs e)
		{
			MatchTables();
		}



		internal double BulkStatisticsValueGetter(OLVColumn col, object o)
		{
			// With no analysis log entries, every cell of the upper table shows 0. A mass with no
			// entry in the row falls through to -1.0 below.
			if (!WorkingProject.AnalysisLog.AnalysisList.Any())
				return 0;

			// Linear search over the row's entries; the first entry whose isotope equals the
			// column's tag supplies the value.
			StatsObjectRow SOR = (StatsObjectRow)o;
			LADRlib.Chem.Isotope WorkingMass = (LADRlib.Chem.Isotope)col.Tag;

			foreach (StatsElementValue StatsElementValue in SOR.Stats)
				if (StatsElementValue.Element == WorkingMass)
					return StatsElementValue.Number.Number;

			return -1.0;
		}

		/// <summary>
		/// Keeps the lower table in step with the statistic that is chosen above.
		/// </summary>
		private void BGStats_StatisticList_SelectionChanged(object sender, EventArgs e)
		{
			UpdateTimeperiodTable();
		}

		//When the timeperiod table scrolls horizontally, force the statistic table to scroll with it
		private void BGStats_TimeperiodList_Scroll(object sender, ScrollEventArgs e)
		{
			//turn off scroll event
			BGStats_StatisticList.Scroll -= new System.EventHandler<System.Windows.Forms.ScrollEventArgs>(this.BGStats_StatisticList_Scroll);

			// The other list is moved by the difference in horizontal positions. For example, with
			// the lower list at 100 and the upper list at 40, the upper list scrolls by 60.
			int MoveHorizontally = BGStats_TimeperiodList.LowLevelScrollPosition.X - BGStats_StatisticList.LowLevelScrollPosition.X;
			if (MoveHorizontally != 0)
				BGStats_StatisticList.LowLevelScroll(MoveHorizontally, 0);


			//turn on scroll event
			BGStats_StatisticList.Scroll += new System.EventHandler<System.Windows.Forms.ScrollEventArgs>(this.BGStats_StatisticList_Scroll);

		}

		/// <summary>
		/// Mirror image of the handler above. Its partner's handler is detached during the
		/// programmatic scroll so that the two handlers do not call each other back.
		/// </summary>
		private void BGStats_StatisticList_Scroll(object sender, ScrollEventArgs e)
		{
			//turn off scroll event
			BGStats_TimeperiodList.Scroll -= new System.EventHandler<System.Windows.Forms.ScrollEventArgs>(this.BGStats_TimeperiodList_Scroll);

			int MoveHorizontally = BGStats_StatisticList.LowLevelScrollPosition.X - BGStats_TimeperiodList.LowLevelScrollPosition.X;
			if (MoveHorizontally != 0)
				BGStats_TimeperiodList.LowLevelScroll(MoveHorizontally, 0);


			//turn on scroll event
			BGStats_TimeperiodList.Scroll += new System.EventHandler<System.Windows.Forms.ScrollEventArgs>(this.BGStats_TimeperiodList_Scroll);


		}

		/// <summary>
		/// Cells without an isotope tag, such as the Statistic name column, are left unhandled.
		/// Mass cells offer the pooled raw counts for that mass.
		/// </summary>
		private void BGStats_StatisticList_CellRightClick(object sender, CellRightClickEventArgs e)
		{
			if ((e.Model == null) || (e.Column == null) || (e.Column.Tag == null))
			{
				e.Handled = false;
				return;
			}

			LADRlib.Chem.Isotope WorkingMass = (LADRlib.Chem.Isotope)e.Column.Tag;
			LADRlib.Data.DataList ListOfValues = new LADRlib.Data.DataList();

			// The pooled list here is built from the analysis log periods that feed the table.
			foreach (LADRlib.Analysis.AnalysisLogEntry AnalysisEntry in WorkingProject.AnalysisLog.AnalysisList)
				foreach (LADRlib.MathLib.TimePeriod BP in AnalysisEntry.IntegrationPeriods)
				{
					LADRlib.Data.DataList DataForMass = WorkingProject.ProjectData.GetMassDataList(WorkingMass, BP.StartTime, BP.EndTime);
					ListOfValues.Add(DataForMass.MassData);	//combine lists
				}

			// With no counts, no menu is shown, and the menu item keeps whatever Tag an earlier
			// right-click stored.
			List<LADRlib.MathLib.Value> CountsList = ListOfValues.DataCounts;
			if ((CountsList == null) || (CountsList.Count <= 0))
				return;

			inspectStatisticsToolStripMenuItem.Tag = CountsList;

			// The click handler strips the "Inspect Statistics: " prefix from this text to make
			// the dialog title, so the prefix here must match it exactly.
			inspectStatisticsToolStripMenuItem.Text = "Inspect Statistics: " + WorkingMass.ToString() + " (All Timeperiods, " + CountsList.Count.ToString() + " values)";

			statCellDropDown.Show(BGStats_StatisticList.PointToScreen(e.Location));
		}

		/// <summary>
		/// Like the handler above, but only the counts inside the clicked row's span are offered. A
		/// row with no sample label leaves an empty label in the menu text.
		/// </summary>
		private void BGStats_TimeperiodList_CellRightClick(object sender, CellRightClickEventArgs e)
		{
			if ((e.Model == null) || (e.Column == null) || (e.Column.Tag == null))
			{
				e.Handled = false;
				return;
			}

			TimePeriodObjectRow TPOR = (TimePeriodObjectRow)e.Model;
			LADRlib.Chem.Isotope WorkingMass = (LADRlib.Chem.Isotope)e.Column.Tag;

			List<LADRlib.MathLib.Value> CountsList = WorkingProject.ProjectData.GetMassDataList(WorkingMass, TPOR.StartTime, TPOR.EndTime).DataCounts;
			if ((CountsList == null) || (CountsList.Count <= 0))
				return;

			inspectStatisticsToolStripMenuItem.Tag = CountsList;

			inspectStatisticsToolStripMenuItem.Text = "Inspect Statistics: " + WorkingMass.ToString() + " / " + TPOR.Label  + " (" + CountsList.Count.ToString() + " values)";

			statCellDropDown.Show(BGStats_TimeperiodList.PointToScreen(e.Location));

		}

		/// <summary>
		/// Uses the counts list that the last successful right-click stored in the menu item's Tag.
		/// </summary>
		private void inspectStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (inspectStatisticsToolStripMenuItem.Tag == null)
				return;

			List<LADRlib.MathLib.Value> WorkingList = (List<LADRlib.MathLib.Value>)inspectStatisticsToolStripMenuItem.Tag;
			string Title = inspectStatisticsToolStripMenuItem.Text;
			// Removes the 20-character prefix, so "Inspect Statistics: X / Y (12 values)" becomes
			// the title "X / Y (12 values)".
			Title = Title.Substring(("Inspect Statistics: ").Length);
			// The dialog is modal, owned by the form that hosts this control, and disposed when it
			// closes.
			using (StatisticsExplorer StatisticsExplorer = new StatisticsExplorer(WorkingList, Title))
			{
				StatisticsExplorer.ShowDialog(this.ParentForm);
			}

		}

		#endregion
	}
}
