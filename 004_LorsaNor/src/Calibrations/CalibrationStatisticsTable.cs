/*
 * Shows calibration statistics per mass in two linked ObjectListView tables: a top table with one
 * row per statistic, summarised over all working time spans, and a bottom table with one row per
 * time period showing only the statistic picked in the top table. InitControl must run first: it
 * stores the project, rebuilds one column per mass in each table, then calls UpdateGUI. UpdateGUI
 * builds the row objects and fills both tables. A selection change in the top table recomputes the
 * bottom table. Horizontal scrolling is mirrored between the tables, and right-clicking a mass
 * cell opens a menu that shows the raw values in a StatisticsExplorer dialog.
 */
namespace LorsaNor.Calibrations
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using BrightIdeasSoftware;

	using LADRlib;
	using LADRlib.Chem;
	using LADRlib.Data;
	using LADRlib.LogBook;
	using LADRlib.MathLib;
	using LorsaNor.Helpers;

	public class CalibrationStatisticsTable : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set only by InitControl; UpdateGUI returns early while it is null, and the value getters
		/// and click handlers read it without checking.
		/// </summary>
		private Project WorkingProject;

		/// <summary>
		/// Rebuilt on every UpdateGUI call; each row's Name must match a case label in the switch
		/// statements exactly, or that row stays empty.
		/// </summary>
		private List<StatsObjectRow> StatsRowObjects;  // Object list using the rows not columns

		/// <summary>
		/// Rebuilt by UpdateGUI with one row per working time span; UpdateTimeperiodTable refills
		/// each row's Stats in place, so UpdateGUI has to run before it.
		/// </summary>
		private List<TimePeriodObjectRow> TimePeriodRowObjects;

		private System.ComponentModel.IContainer components;
		private BrightIdeasSoftware.ObjectListView BGStats_TimeperiodList;
		private BrightIdeasSoftware.OLVColumn olvColumn1;
		private BrightIdeasSoftware.OLVColumn olvColumn2;
		private BrightIdeasSoftware.OLVColumn olvColSampleName;
		private BrightIdeasSoftware.OLVColumn olvColumn3;
		private System.Windows.Forms.SplitContainer BST_splitContainer1;
		private BrightIdeasSoftware.ObjectListView BGStats_StatisticList;
		private BrightIdeasSoftware.OLVColumn olvColumn8;
		private System.Windows.Forms.ContextMenuStrip statCellDropDown;
		private System.Windows.Forms.ToolStripMenuItem inspectStatisticsToolStripMenuItem;

		/// <summary>
		/// Holds the per-mass columns added to the top table, so the next InitControl can remove
		/// them before adding the current set.
		/// </summary>
		private List<OLVColumn> MassColumns_SummaryTable = new List<OLVColumn>();

		private List<OLVColumn> MassColumns_TimePeriodTable = new List<OLVColumn>();

		public CalibrationStatisticsTable()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Removes the mass columns added by any earlier call, so calling it again after the mass
		/// list changes does not duplicate columns. Each table then gets one column per mass,
		/// tagged with its Isotope, and both lists are filled.
		/// </summary>
		public void InitControl(Project _WorkingProject)
		{
			if (AllFormSettingsBootstrap.RestoringAppearance) { return; }

			WorkingProject = _WorkingProject;

			GUIHelpers.ConfigureTimeColumn(this.olvColumn1);
			GUIHelpers.ConfigureTimeColumn(this.olvColumn2);
			GUIHelpers.ConfigureTimeColumn(this.olvColumn3);
			BGStats_TimeperiodList.SmallImageList = GUIHelpers.SampleTypeImageList();

			// Iterates backwards so that RemoveAt(i) never shifts an index the loop has yet to
			// visit.
			for (int i = MassColumns_TimePeriodTable.Count - 1; i >= 0; i--)
			{
				if (BGStats_TimeperiodList.AllColumns.Contains(this.MassColumns_TimePeriodTable[i]))
				{
					BGStats_TimeperiodList.AllColumns.Remove(this.MassColumns_TimePeriodTable[i]);
				}
				MassColumns_TimePeriodTable.RemoveAt(i);
			}
			for (int i = MassColumns_SummaryTable.Count - 1; i >= 0; i--)
			{
				if (BGStats_StatisticList.AllColumns.Contains(this.MassColumns_SummaryTable[i]))
				{
					BGStats_StatisticList.AllColumns.Remove(this.MassColumns_SummaryTable[i]);
				}
				MassColumns_SummaryTable.RemoveAt(i);
			}

			// ANewColumn and ANewStatsColumn are declared inside the loop, so each AspectGetter
			// delegate captures its own column and therefore reads its own mass from that column's
			// Tag.
			foreach (LADRlib.Chem.Isotope _Mass in WorkingProject.ProjectData.ListOfMasses)
			{
				OLVColumn ANewColumn = new OLVColumn();
				ANewColumn.Text = _Mass.ToString();
				ANewColumn.IsEditable = false;
				ANewColumn.Tag = _Mass;
				ANewColumn.AspectGetter = delegate (object x) { return StatisticsValueGetter(ANewColumn, x); };
				ANewColumn.MinimumWidth = 60;
				GUIHelpers.ConfigureCountsColumn(ANewColumn);
				BGStats_TimeperiodList.AllColumns.Add(ANewColumn);
				MassColumns_TimePeriodTable.Add(ANewColumn);

				OLVColumn ANewStatsColumn = new OLVColumn();
				ANewStatsColumn.Text = _Mass.ToString();
				ANewStatsColumn.IsEditable = false;
				ANewStatsColumn.Tag = _Mass;
				ANewStatsColumn.AspectGetter = delegate (object x) { return BulkStatisticsValueGetter(ANewStatsColumn, x); };
				ANewStatsColumn.MinimumWidth = 60;
				GUIHelpers.ConfigureCountsColumn(ANewStatsColumn);
				BGStats_StatisticList.AllColumns.Add(ANewStatsColumn);
				MassColumns_SummaryTable.Add(ANewStatsColumn);

			}

			BGStats_TimeperiodList.RebuildColumns();
			BGStats_StatisticList.RebuildColumns();

			// Runs after the columns are rebuilt, so the top table's label column spans the bottom
			// table's fixed columns.
			MatchTables();

			// Update Contents
			UpdateGUI();
			// Runs after UpdateGUI, so after initialisation the selection sits on the first row,
			// "Number of Datapoints", rather than the "CPS: Mean" row that UpdateGUI picks.
			BGStats_StatisticList.SelectedIndex = 0;
		}

		/// <summary>
		/// Sizes the top table's label column to the width of the bottom table's four fixed columns
		/// plus 2 pixels, so each mass column sits directly above its counterpart. For example,
		/// widths 80 + 60 + 60 + 60 give 262.
		/// </summary>
		public void MatchTables()
		{
			this.olvColumn8.Width = this.olvColSampleName.Width + this.olvColumn1.Width + this.olvColumn2.Width + this.olvColumn3.Width + 2;
		}

		#region Update and Media

		/// <summary>
		/// Updates all list and graphic objects
		/// </summary>
		public void UpdateGUI()
		{
			if (AllFormSettingsBootstrap.RestoringAppearance) { return; }

			if (WorkingProject == null) { return; }

			// STATS VALUES TABLE 

			StatsRowObjects = new List<StatsObjectRow>();

			StatsObjectRow o1 = new StatsObjectRow("Number of Datapoints");
			StatsRowObjects.Add(o1);
			StatsObjectRow o2 = new StatsObjectRow("Counts: Mean");
			StatsRowObjects.Add(o2);
			StatsObjectRow o3 = new StatsObjectRow("Counts: Standard Deviation");
			StatsRowObjects.Add(o3);
			StatsObjectRow o4 = new StatsObjectRow("Counts: RSD(%)");
			StatsRowObjects.Add(o4);
			StatsObjectRow o5 = new StatsObjectRow("Counts: Maximum Value");
			StatsRowObjects.Add(o5);
			StatsObjectRow o6 = new StatsObjectRow("Counts: Minimum Value");
			StatsRowObjects.Add(o6);

			StatsObjectRow o7 = new StatsObjectRow("CPS: Mean");
			StatsRowObjects.Add(o7);
			StatsObjectRow o8 = new StatsObjectRow("CPS: Standard Deviation");
			StatsRowObjects.Add(o8);
			StatsObjectRow o9 = new StatsObjectRow("CPS: RSD(%)");
			StatsRowObjects.Add(o9);
			StatsObjectRow o10 = new StatsObjectRow("CPS: Maximum Value");
			StatsRowObjects.Add(o10);
			StatsObjectRow o11 = new StatsObjectRow("CPS: Minimum Value");
			StatsRowObjects.Add(o11);



			// Fill the element lists
			foreach (LADRlib.Chem.Isotope _Mass in WorkingProject.ProjectData.ListOfMasses)
			{
				// The counts and CPS summaries come from the same GetStats call over all working
				// time spans.
				StatsSummary s = WorkingProject.ProjectData.GetMassDataList(_Mass).GetStats(WorkingProject.Calibrations.WorkingTimeSpans).Stats_Counts;
				StatsSummary s2 = WorkingProject.ProjectData.GetMassDataList(_Mass).GetStats(WorkingProject.Calibrations.WorkingTimeSpans).Stats_CPS;
				if (s != null)
				{
					// A mass whose counts summary is null or has N equal to 0 gets no entries in
					// any row, so BulkStatisticsValueGetter shows -1 for it, provided working
					// spans exist.
					if (s.N > 0)
					{
						foreach (StatsObjectRow row in StatsRowObjects)
						{
							// Each row picks the field matching its Name. A label that matches no
							// created row never adds a value, and the default branch adds nothing.
							switch (row.Name)
							{
								case "Number of Datapoints":
									row.Stats.Add(new StatsElementValue(_Mass, (double)s.N));
									break;
								case "Counts: Maximum Value":
									row.Stats.Add(new StatsElementValue(_Mass, s.Max));
									break;
								case "Counts: Minimum Value":
									row.Stats.Add(new StatsElementValue(_Mass, s.Min));
									break;
								case "Counts: Mean":
									row.Stats.Add(new StatsElementValue(_Mass, s.Mean));
									break;
								case "Counts: Standard Deviation":
									row.Stats.Add(new StatsElementValue(_Mass, s.StandardDeviation));
									break;
								case "Counts: Standard Error":
									row.Stats.Add(new StatsElementValue(_Mass, s.StandardErrorInMean));
									break;
								case "Counts: RSD(%)":
									row.Stats.Add(new StatsElementValue(_Mass, s.RelativeStandardDeviation));
									break;
								case "CPS: Maximum Value":
									row.Stats.Add(new StatsElementValue(_Mass, s2.Max));
									break;
								case "CPS: Minimum Value":
									row.Stats.Add(new StatsElementValue(_Mass, s2.Min));
									break;
								case "CPS: Mean":
									row.Stats.Add(new StatsElementValue(_Mass, s2.Mean));
									break;
								case "CPS: Standard Deviation":
									row.Stats.Add(new StatsElementValue(_Mass, s2.StandardDeviation));
									break;
								case "CPS: Standard Error":
									row.Stats.Add(new StatsElementValue(_Mass, s2.StandardErrorInMean));
									break;
								case "CPS: RSD(%)":
									row.Stats.Add(new StatsElementValue(_Mass, s2.RelativeStandardDeviation));
									break;
								default:
									break;
							}
						}
					}
				}
			}

			// Fill the timeperiod rows

			TimePeriodRowObjects = new List<TimePeriodObjectRow>();

			// Each period row takes its label and icon index from the logbook sample containing
			// it. When no sample contains the period, Label stays null and the index stays 0.
			foreach (TimePeriod _Time in WorkingProject.Calibrations.WorkingTimeSpans)
			{
				TimePeriodObjectRow o = new TimePeriodObjectRow();
				o.StartTime = _Time.StartTime;
				o.EndTime = _Time.EndTime;
				o.TotalTimeSpan = _Time.TotalTimeSpan;
				LogBookEntry _LogBookTime = WorkingProject.LogBookLedger.GetContainingSample(_Time);
				if (_LogBookTime != null)
				{
					o.Label = _LogBookTime.SampleName;
					o.IconImageIndex = LogBookTypeHelper.LogBookTypeToIndex(_LogBookTime.MasterLogBookEntryType);
					o.Icon = GUIHelpers.GetComboIcon(_LogBookTime.LogBookEntryType);
				}
				TimePeriodRowObjects.Add(o);
			}

			// First the TimePeriods
			this.BGStats_TimeperiodList.SetObjects(TimePeriodRowObjects);
			// Fills the new period rows using the statistic currently selected in the top table,
			// before that table receives its new rows.
			this.UpdateTimeperiodTable();

			// Then the values
			this.BGStats_StatisticList.SetObjects(StatsRowObjects);

			// Then set the default
			this.BGStats_StatisticList.SelectedObject = o7;

		}

		/// <summary>
		/// Clears every period row's Stats. It then computes, for each mass and each period, the
		/// counts and CPS summary over that single period and stores only the statistic named by
		/// the top table's selection. Finally it redraws the bottom table.
		/// </summary>
		public void UpdateTimeperiodTable()
		{

			foreach (TimePeriodObjectRow _Row in TimePeriodRowObjects)
			{
				_Row.Stats = new List<StatsElementValue>();
			}

			// Fill the element rows
			foreach (LADRlib.Chem.Isotope _Mass in WorkingProject.ProjectData.ListOfMasses)
			{
				foreach (TimePeriodObjectRow _Row in TimePeriodRowObjects)
				{
					// Get new stats!
					StatsSummary s = WorkingProject.ProjectData.GetMassDataList(_Mass).GetStats(new TimePeriod(_Row.StartTime, _Row.EndTime)).Stats_Counts;
					StatsSummary s2 = WorkingProject.ProjectData.GetMassDataList(_Mass).GetStats(new TimePeriod(_Row.StartTime, _Row.EndTime)).Stats_CPS;
					// Falls back to "CPS: Mean" when nothing is selected in the top table.
					string SelectedStatisticName = "CPS: Mean";
					if (this.BGStats_StatisticList.SelectedObject != null)
					{
						SelectedStatisticName = ((StatsObjectRow)this.BGStats_StatisticList.SelectedObject).Name;
					}

					switch (SelectedStatisticName)
					{
						case "Number of Datapoints":
							_Row.Stats.Add(new StatsElementValue(_Mass, (double)s.N));
							break;
						case "Counts: Maximum Value":
							_Row.Stats.Add(new StatsElementValue(_Mass, s.Max));
							break;
						case "Counts: Minimum Value":
							_Row.Stats.Add(new StatsElementValue(_Mass, s.Min));
							break;
						case "Counts: Standard Error":
							_Row.Stats.Add(new StatsElementValue(_Mass, s.StandardErrorInMean));
							break;
						case "Counts: Standard Deviation":
							_Row.Stats.Add(new StatsElementValue(_Mass, s.StandardDeviation));
							break;
						case "Counts: RSD(%)":
							_Row.Stats.Add(new StatsElementValue(_Mass, s.RelativeStandardDeviation));
							break;
						case "Counts: Mean":
							_Row.Stats.Add(new StatsElementValue(_Mass, s.Mean));
							break;
						case "CPS: Maximum Value":
							_Row.Stats.Add(new StatsElementValue(_Mass, s2.Max));
							break;
						case "CPS: Minimum Value":
							_Row.Stats.Add(new StatsElementValue(_Mass, s2.Min));
							break;
						case "CPS: Standard Error":
							_Row.Stats.Add(new StatsElementValue(_Mass, s2.StandardErrorInMean));
							break;
						case "CPS: Standard Deviation":
							_Row.Stats.Add(new StatsElementValue(_Mass, s2.StandardDeviation));
							break;
						case "CPS: RSD(%)":
							_Row.Stats.Add(new StatsElementValue(_Mass, s2.RelativeStandardDeviation));
							break;
						case "CPS: Mean":
							_Row.Stats.Add(new StatsElementValue(_Mass, s2.Mean));
							break;
						default:
							break;
					}
				}
			}

			if (this.BGStats_TimeperiodList != null & !this.BGStats_TimeperiodList.IsDisposed)
			{
				// BuildList(true) keeps the current scroll position and selection while the cells
				// are redrawn from the new Stats values.
				this.BGStats_TimeperiodList.BuildList(true);
			}

		}

		/// <summary>
		/// Finds the entry for the column's mass, read from its Tag, in the period row and returns
		/// that number. It returns -1 when the row has no entry for that mass, for example when the
		/// selected statistic name matched no case.
		/// </summary>
		internal double StatisticsValueGetter(OLVColumn col, object o)
		{
			TimePeriodObjectRow Row = (TimePeriodObjectRow)o;
			Isotope _Mass = (Isotope)col.Tag;
			foreach (StatsElementValue se in Row.Stats)
			{
				if (se.Element == _Mass)
				{
					return se.Number.Number;
				}
			}
			return -1;
		}

		#endregion

		#region GUI

		#region Regular GUI Stuff

		/// <summary>
		/// Brings the timeperiod tables lost columns back into view
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CalibrationStatisticsTable_Resize(object sender, EventArgs e)
		{
			MatchTables();
		}

		/// <summary>
		/// Looks up the column's mass in a statistic row, as StatisticsValueGetter does for period
		/// rows. When there are no working time spans it returns 0 for every cell. When spans exist
		/// but the mass has no entry, it returns -1.
		/// </summary>
		internal double BulkStatisticsValueGetter(OLVColumn col, object o)
		{
			if (WorkingProject.Calibrations.WorkingTimeSpans.Count > 0)
			{
				StatsObjectRow Row = (StatsObjectRow)o;
				Isotope _Mass = (Isotope)col.Tag;
				foreach (StatsElementValue se in Row.Stats)
				{
					if (se.Element == _Mass)
					{
						return se.Number.Number;
					}
				}
			}
			else
			{
				return 0;
			}
			return -1;
		}
		#endregion
		#region SelectedStatisticList

		/// <summary>
		/// Lets the bottom table follow the statistic the user selects in the top table.
		/// </summary>
		private void BGStats_StatisticList_SelectionChanged(object sender, EventArgs e)
		{
			UpdateTimeperiodTable();
		}
		/// <summary>
		/// Syncs the timeperiodlist and the statisticslist horizontal scrolling.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BGStats_TimeperiodList_Scroll(object sender, ScrollEventArgs e)
		{
			// Unhooks the other table's handler while scrolling it, so that its Scroll event does
			// not echo back here and scroll this table again.
			this.BGStats_StatisticList.Scroll -= BGStats_StatisticList_Scroll;
			// The difference in horizontal positions is the offset still to apply. For example,
			// 120 versus 40 scrolls the statistics table by 80, and a difference of 0 does
			// nothing.
			int PositionChange = this.BGStats_TimeperiodList.LowLevelScrollPosition.X - this.BGStats_StatisticList.LowLevelScrollPosition.X;
			if (PositionChange != 0)
			{
				this.BGStats_StatisticList.LowLevelScroll(PositionChange, 0);
			}
			this.BGStats_StatisticList.Scroll += BGStats_StatisticList_Scroll;
		}
		/// <summary>
		/// Syncs the timeperiodlist and the statisticslist horizontal scrolling.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BGStats_StatisticList_Scroll(object sender, ScrollEventArgs e)
		{
			this.BGStats_TimeperiodList.Scroll -= BGStats_TimeperiodList_Scroll;
			int PositionChange = this.BGStats_StatisticList.LowLevelScrollPosition.X - this.BGStats_TimeperiodList.LowLevelScrollPosition.X;
			if (PositionChange != 0)
			{
				this.BGStats_TimeperiodList.LowLevelScroll(PositionChange, 0);
			}

			this.BGStats_TimeperiodList.Scroll += BGStats_TimeperiodList_Scroll;
		}

		private void BGStats_StatisticList_CellRightClick(object sender, CellRightClickEventArgs e)
		{
			// Cells without an Isotope tag, such as the name and time columns, get no menu, and
			// Handled = false leaves the list's default right-click behaviour in place.
			if (e.Model == null || e.Column == null || e.Column.Tag == null)
			{
				e.Handled = false;
				return;
			}

			Isotope _Mass = (Isotope)e.Column.Tag;

			// Merges the mass's data from every working time span into one list, so the dialog
			// shows all values behind the summary row.
			DataList _AllData = new DataList();

			foreach (TimePeriod _Time in WorkingProject.Calibrations.WorkingTimeSpans)
			{
				DataList _Data = WorkingProject.ProjectData.GetMassDataList(_Mass, _Time.StartTime, _Time.EndTime);
				_AllData.Add(_Data.MassData);
			}
			// The data is parked in the menu item's Tag and the caption in its Text;
			// inspectStatisticsToolStripMenuItem_Click reads both when the user picks the item.
			this.inspectStatisticsToolStripMenuItem.Tag = _AllData;
			this.inspectStatisticsToolStripMenuItem.Text = "Inspect Statistics: " + _Mass.ToString() + " (All Timeperiods, " + _AllData.Count.ToString() + " values)"; ;
			this.statCellDropDown.Show(this.BGStats_StatisticList.PointToScreen(e.Location));
		}

		private void BGStats_TimeperiodList_CellRightClick(object sender, CellRightClickEventArgs e)
		{
			if (e.Model == null || e.Column == null || e.Column.Tag == null)
			{
				e.Handled = false;
				return;
			}

			// Only the data inside this period's start and end times is collected, matching the
			// single cell that was clicked.
			TimePeriodObjectRow _Timeperiod = (TimePeriodObjectRow)e.Model;
			Isotope _Mass = (Isotope)e.Column.Tag;
			DataList _Data = WorkingProject.ProjectData.GetMassDataList(_Mass, _Timeperiod.StartTime, _Timeperiod.EndTime);
			this.inspectStatisticsToolStripMenuItem.Tag = _Data;
			this.inspectStatisticsToolStripMenuItem.Text = "Inspect Statistics: " + _Mass.ToString() + " / " + _Timeperiod.Label + " (" + _Data.Count.ToString() + " values)"; ;
			this.statCellDropDown.Show(this.BGStats_TimeperiodList.PointToScreen(e.Location));
		}

		private void inspectStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.inspectStatisticsToolStripMenuItem.Tag == null) { return; }

			List<Value> _Data = (List<Value>)this.inspectStatisticsToolStripMenuItem.Tag;
			string title = this.inspectStatisticsToolStripMenuItem.Text;
			// Strips the fixed prefix set by the right-click handlers, so the dialog title reads
			// like "<mass> / <label> (<n> values)".
			title = title.Substring("Inspect Statistics: ".Length);

			// The using block disposes the modal dialog once ShowDialog returns.
			using (StatisticsExplorer SE = new StatisticsExplorer(_Data, title))
			{
				SE.ShowDialog(this.ParentForm);
			}
		}
		#endregion
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Places the statistic table in the top panel of a horizontal split (163 px tall) and the
		/// period table in the bottom panel. It binds the fixed columns through AspectName to the
		/// row fields and hooks up the selection, scroll, right-click, menu and resize handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.BGStats_TimeperiodList = new BrightIdeasSoftware.ObjectListView();
			this.olvColSampleName = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
			this.olvColumn3 = new BrightIdeasSoftware.OLVColumn();
			this.BST_splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.BGStats_StatisticList = new BrightIdeasSoftware.ObjectListView();
			this.olvColumn8 = new BrightIdeasSoftware.OLVColumn();
			this.statCellDropDown = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.inspectStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.BGStats_TimeperiodList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.BST_splitContainer1)).BeginInit();
			this.BST_splitContainer1.Panel1.SuspendLayout();
			this.BST_splitContainer1.Panel2.SuspendLayout();
			this.BST_splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.BGStats_StatisticList)).BeginInit();
			this.statCellDropDown.SuspendLayout();
			this.SuspendLayout();
			// 
			// BGStats_TimeperiodList
			// 
			this.BGStats_TimeperiodList.AllColumns.Add(this.olvColSampleName);
			this.BGStats_TimeperiodList.AllColumns.Add(this.olvColumn1);
			this.BGStats_TimeperiodList.AllColumns.Add(this.olvColumn2);
			this.BGStats_TimeperiodList.AllColumns.Add(this.olvColumn3);
			this.BGStats_TimeperiodList.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
			this.BGStats_TimeperiodList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.olvColSampleName,
			this.olvColumn1,
			this.olvColumn2,
			this.olvColumn3});
			this.BGStats_TimeperiodList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BGStats_TimeperiodList.EmptyListMsg = "Add timeperiods using the \"Time Intervals\" tab.";
			this.BGStats_TimeperiodList.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BGStats_TimeperiodList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BGStats_TimeperiodList.FullRowSelect = true;
			this.BGStats_TimeperiodList.GridLines = true;
			this.BGStats_TimeperiodList.HasCollapsibleGroups = false;
			this.BGStats_TimeperiodList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.BGStats_TimeperiodList.HideSelection = false;
			this.BGStats_TimeperiodList.Location = new System.Drawing.Point(0, 0);
			this.BGStats_TimeperiodList.MultiSelect = false;
			this.BGStats_TimeperiodList.Name = "BGStats_TimeperiodList";
			this.BGStats_TimeperiodList.OwnerDraw = true;
			this.BGStats_TimeperiodList.SelectColumnsOnRightClick = false;
			this.BGStats_TimeperiodList.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
			this.BGStats_TimeperiodList.ShowGroups = false;
			this.BGStats_TimeperiodList.ShowSortIndicators = false;
			this.BGStats_TimeperiodList.Size = new System.Drawing.Size(679, 325);
			this.BGStats_TimeperiodList.SortGroupItemsByPrimaryColumn = false;
			this.BGStats_TimeperiodList.TabIndex = 6;
			this.BGStats_TimeperiodList.UseAlternatingBackColors = true;
			this.BGStats_TimeperiodList.UseCompatibleStateImageBehavior = false;
			this.BGStats_TimeperiodList.UseTranslucentSelection = true;
			this.BGStats_TimeperiodList.View = System.Windows.Forms.View.Details;
			this.BGStats_TimeperiodList.CellRightClick += new System.EventHandler<BrightIdeasSoftware.CellRightClickEventArgs>(this.BGStats_TimeperiodList_CellRightClick);
			this.BGStats_TimeperiodList.Scroll += new System.EventHandler<System.Windows.Forms.ScrollEventArgs>(this.BGStats_TimeperiodList_Scroll);
			// 
			// olvColSampleName
			// 
			this.olvColSampleName.AspectName = "Label";
			this.olvColSampleName.ImageAspectName = "IconImageIndex";
			this.olvColSampleName.IsEditable = false;
			this.olvColSampleName.MinimumWidth = 80;
			this.olvColSampleName.Text = "Sample";
			this.olvColSampleName.Width = 80;
			// 
			// olvColumn1
			// 
			this.olvColumn1.AspectName = "StartTime";
			this.olvColumn1.AspectToStringFormat = "{0:0.00}";
			this.olvColumn1.IsEditable = false;
			this.olvColumn1.MaximumWidth = 80;
			this.olvColumn1.MinimumWidth = 60;
			this.olvColumn1.Text = "Start (s)";
			// 
			// olvColumn2
			// 
			this.olvColumn2.AspectName = "EndTime";
			this.olvColumn2.AspectToStringFormat = "{0:0.00}";
			this.olvColumn2.IsEditable = false;
			this.olvColumn2.MaximumWidth = 80;
			this.olvColumn2.MinimumWidth = 60;
			this.olvColumn2.Text = "End (s)";
			// 
			// olvColumn3
			// 
			this.olvColumn3.AspectName = "TotalTimeSpan";
			this.olvColumn3.AspectToStringFormat = "{0:0.00}";
			this.olvColumn3.IsEditable = false;
			this.olvColumn3.MaximumWidth = 80;
			this.olvColumn3.MinimumWidth = 60;
			this.olvColumn3.Text = "Duration (s)";
			// 
			// BST_splitContainer1
			// 
			this.BST_splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BST_splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.BST_splitContainer1.Name = "BST_splitContainer1";
			this.BST_splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// BST_splitContainer1.Panel1
			// 
			this.BST_splitContainer1.Panel1.Controls.Add(this.BGStats_StatisticList);
			// 
			// BST_splitContainer1.Panel2
			// 
			this.BST_splitContainer1.Panel2.Controls.Add(this.BGStats_TimeperiodList);
			this.BST_splitContainer1.Size = new System.Drawing.Size(679, 492);
			this.BST_splitContainer1.SplitterDistance = 163;
			this.BST_splitContainer1.TabIndex = 7;
			// 
			// BGStats_StatisticList
			// 
			this.BGStats_StatisticList.AllColumns.Add(this.olvColumn8);
			this.BGStats_StatisticList.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
			this.BGStats_StatisticList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.olvColumn8});
			this.BGStats_StatisticList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BGStats_StatisticList.EmptyListMsg = "Add timeperiods using the \"Time Intervals\" tab.";
			this.BGStats_StatisticList.EmptyListMsgFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BGStats_StatisticList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BGStats_StatisticList.FullRowSelect = true;
			this.BGStats_StatisticList.GridLines = true;
			this.BGStats_StatisticList.HasCollapsibleGroups = false;
			this.BGStats_StatisticList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.BGStats_StatisticList.HideSelection = false;
			this.BGStats_StatisticList.Location = new System.Drawing.Point(0, 0);
			this.BGStats_StatisticList.MultiSelect = false;
			this.BGStats_StatisticList.Name = "BGStats_StatisticList";
			this.BGStats_StatisticList.OwnerDraw = true;
			this.BGStats_StatisticList.SelectColumnsOnRightClick = false;
			this.BGStats_StatisticList.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
			this.BGStats_StatisticList.ShowGroups = false;
			this.BGStats_StatisticList.ShowSortIndicators = false;
			this.BGStats_StatisticList.Size = new System.Drawing.Size(679, 163);
			this.BGStats_StatisticList.SortGroupItemsByPrimaryColumn = false;
			this.BGStats_StatisticList.TabIndex = 7;
			this.BGStats_StatisticList.UseAlternatingBackColors = true;
			this.BGStats_StatisticList.UseCompatibleStateImageBehavior = false;
			this.BGStats_StatisticList.UseTranslucentSelection = true;
			this.BGStats_StatisticList.View = System.Windows.Forms.View.Details;
			this.BGStats_StatisticList.CellRightClick += new System.EventHandler<BrightIdeasSoftware.CellRightClickEventArgs>(this.BGStats_StatisticList_CellRightClick);
			this.BGStats_StatisticList.SelectionChanged += new System.EventHandler(this.BGStats_StatisticList_SelectionChanged);
			this.BGStats_StatisticList.Scroll += new System.EventHandler<System.Windows.Forms.ScrollEventArgs>(this.BGStats_StatisticList_Scroll);
			// 
			// olvColumn8
			// 
			this.olvColumn8.AspectName = "Name";
			this.olvColumn8.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.olvColumn8.IsEditable = false;
			this.olvColumn8.Text = "Statistic";
			this.olvColumn8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// statCellDropDown
			// 
			this.statCellDropDown.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.inspectStatisticsToolStripMenuItem});
			this.statCellDropDown.Name = "contextMenuStrip1";
			this.statCellDropDown.Size = new System.Drawing.Size(178, 42);
			// 
			// inspectStatisticsToolStripMenuItem
			// 
			this.inspectStatisticsToolStripMenuItem.Image = LorsaNor_Icons_v1.Statistics_32;
			this.inspectStatisticsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.inspectStatisticsToolStripMenuItem.Name = "inspectStatisticsToolStripMenuItem";
			this.inspectStatisticsToolStripMenuItem.Size = new System.Drawing.Size(177, 38);
			this.inspectStatisticsToolStripMenuItem.Text = "Inspect Statistics";
			this.inspectStatisticsToolStripMenuItem.Click += new System.EventHandler(this.inspectStatisticsToolStripMenuItem_Click);
			// 
			// CalibrationStatisticsTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.BST_splitContainer1);
			this.Name = "CalibrationStatisticsTable";
			this.Size = new System.Drawing.Size(679, 492);
			this.Resize += new System.EventHandler(this.CalibrationStatisticsTable_Resize);
			((System.ComponentModel.ISupportInitialize)(this.BGStats_TimeperiodList)).EndInit();
			this.BST_splitContainer1.Panel1.ResumeLayout(false);
			this.BST_splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.BST_splitContainer1)).EndInit();
			this.BST_splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.BGStats_StatisticList)).EndInit();
			this.statCellDropDown.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#region Helper Classes
		/// <summary>
		/// One row of the top table: a statistic label and one value per mass that had data.
		/// </summary>
		class StatsObjectRow
		{
			public string Name;
			public List<StatsElementValue> Stats = new List<StatsElementValue>();

			public StatsObjectRow(string _Name)
			{
				this.Name = _Name;
			}
		}

		/// <summary>
		/// Pairs a mass with its value; the getters find entries by comparing Element with the
		/// column's Isotope Tag using ==.
		/// </summary>
		class StatsElementValue
		{
			public LADRlib.Chem.Isotope Element;
			public LADRlib.MathLib.Value Number;

			public StatsElementValue(LADRlib.Chem.Isotope _Element, LADRlib.MathLib.Value _Number)
			{
				Element = _Element;
				Number = _Number;
			}

			/// <summary>
			/// Wraps a plain double, such as a data point count, in a Value so that every entry is
			/// read the same way through Number.Number.
			/// </summary>
			public StatsElementValue(LADRlib.Chem.Isotope _Element, double _Number)
			{
				Element = _Element;
				Number = new LADRlib.MathLib.Value(_Number);
			}

		}


		/// <summary>
		/// One row of the bottom table. Label, StartTime, EndTime, TotalTimeSpan and IconImageIndex
		/// are bound by name to the designer columns, and Stats is read by StatisticsValueGetter.
		/// </summary>
		class TimePeriodObjectRow
		{
			public string Label;
			public double StartTime;
			public double EndTime;
			public double TotalTimeSpan;
			public int IconImageIndex;
			public Image Icon;
			public List<StatsElementValue> Stats = new List<StatsElementValue>();

			public TimePeriodObjectRow()
			{

			}

			public TimePeriodObjectRow(string _Label)
			{
				Label = _Label;
			}
		}
		#endregion
	}


}
