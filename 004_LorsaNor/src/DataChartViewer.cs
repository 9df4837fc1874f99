/*
 * A WinForms user control that puts a navigation toolbar above a DataChart and steps through
 * either the project's data file entries or its log book samples, depending on
 * ControlState_ViewerType. Every navigation path (arrow buttons, per-sample-type drop-downs, the
 * jump/search box) only changes ControlState_CurrentIndex and then raises OnWasEdited and
 * OnFileSampleNavigation. OnWasEdited refreshes the control itself only when nobody subscribes to
 * WasEdited. UpdateGUI redraws the toolbar, stores the index back into the ledger and hands the
 * selected item's time span to the chart. InitControl has to run first, because most paths
 * dereference WorkingProject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using LorsaNor.Helpers;

namespace LorsaNor
{
	public class DataChartViewer : UserControl
	{
		/// <summary>
		/// Both set only by InitControl; while WorkingProject is null the ControlState_CurrentIndex
		/// setter discards any value.
		/// </summary>
		private Profile WorkingProfile;
		private Project WorkingProject;

		// used to hold current index from the profile and project settings
		private int _ControlState_CurrentIndex = -1;
		/// <summary>
		/// Filter for Samples mode, used by first/prev/next/last, ChooseFirstTypeofSample, the
		/// jump/search box and the visibility of the per-type drop-downs; the two setters below
		/// replace its contents in place.
		/// </summary>
		private List<LADRlib.LogBook.SampleType> ControlState_NavigationTypes = new List<SampleType>() { SampleType.CalibrationStandard, SampleType.SecondaryReferenceMaterial, SampleType.Unknown };

		private bool IsFormSavingAndClosing;

		public event EventHandler FileSampleNavigation;
		public void OnFileSampleNavigation()
		{
			if (FileSampleNavigation != null)
				FileSampleNavigation(this, EventArgs.Empty);
		}
		
		public event EventHandler WasEdited;
		public void OnWasEdited()
		{
			if (WasEdited != null)
				WasEdited(this, EventArgs.Empty);
			else
				UpdateGUI();
		}

		/// <summary>
		/// Sets the closing flag here and forwards the same notice to the inner chart's
		/// simpleDataChart.
		/// </summary>
		public void FormSavingAndClosing() { IsFormSavingAndClosing = true; dataChart1.simpleDataChart.FormSavingAndClosing(); }
		
		#region Interface Definitions

		// how the control is considered when saving off its state, not to be confused with visual interface settings
		public DataChartViewerType ControlState_ViewerType;
		/// <summary>
		/// The index means a position in DataFileMetaData in FileEntries mode and in
		/// LogBookLedger.Log in Samples mode; -1 means nothing is selected.
		/// </summary>
		public int ControlState_CurrentIndex
		{
			get { return _ControlState_CurrentIndex; }
			// Only the upper bound is clamped, against the list for the current viewer type: with
			// 12 entries a value of 20 becomes 11, and with an empty list anything above -1
			// becomes -1. Other viewer types store the value unchanged.
			set
			{
				if (WorkingProject == null) return;
				switch (ControlState_ViewerType)
				{
					case DataChartViewerType.FileEntries:
						if (value > WorkingProject.DataFileMetaData.Count - 1) value = WorkingProject.DataFileMetaData.Count - 1;
						break;
					case DataChartViewerType.Samples:
						if (value > WorkingProject.LogBookLedger.Log.Count - 1) value = WorkingProject.LogBookLedger.Log.Count - 1;
						break;
				}
				_ControlState_CurrentIndex = value;
			}
		}

		/// <summary>
		/// Copies the given items into the existing list, so the caller's list is not kept and
		/// later changes to it have no effect here.
		/// </summary>
		public void SetNavigationTypes(List<SampleType> SampleTypes)
		{
			ControlState_NavigationTypes.Clear();
			ControlState_NavigationTypes.AddRange(SampleTypes);
		}
		public void SetNavigationType(SampleType SampleType)
		{
			ControlState_NavigationTypes.Clear();
			ControlState_NavigationTypes.Add(SampleType);
		}
		/// <summary>
		/// Selects the lowest log position whose type matches the navigation types; if none
		/// matches, or in FileEntries mode, the index stays as it was. No refresh or event is
		/// raised.
		/// </summary>
		public void ChooseFirstTypeofSample()
		{
			if (ControlState_ViewerType == DataChartViewerType.Samples)
			{
				for (int c = 0; c < WorkingProject.LogBookLedger.Log.Count; c++)
				{
					if (WorkingProject.LogBookLedger.Log[c].LogBookEntryType.IsA(ControlState_NavigationTypes))
					{
						ControlState_CurrentIndex = c;
						break;
					}
				}
			}
		}

		#endregion

		public DataChartViewer()
		{
			InitializeComponent();
			// Edits made inside the chart bubble up through the same WasEdited path as navigation.
			dataChart1.WasEdited += DataChart1_WasEdited;
		}

		private void DataChart1_WasEdited(object sender, EventArgs e)
		{	// pass on
			OnWasEdited();
		}

		public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
		{
			WorkingProfile = _WorkingProfile;
			WorkingProject = _WorkingProject;

			// The stored log book index is restored in either mode and clamped against the list of
			// the current viewer type, so ControlState_ViewerType should be set before this call.
			ControlState_CurrentIndex = WorkingProject.LogBookLedger.LastViewedLogBookSampleIndex;
			
			dataChart1.InitControl(WorkingProfile, WorkingProject);
		}

		/// <summary>
		/// Changes the index without refreshing or raising events; SetItemByIndexAndUpdate below
		/// does both.
		/// </summary>
		public void SetItemByIndex(int Index)
		{
			ControlState_CurrentIndex = Index;
		}
		public void SetItemByIndexAndUpdate(int Index)
		{
			ControlState_CurrentIndex = Index;
			OnWasEdited();
			OnFileSampleNavigation();
		}

		/// <summary>
		/// First button: in Samples mode a negative result from the ledger leaves the index
		/// unchanged, but both events are still raised, so the view refreshes anyway.
		/// </summary>
		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			if (ControlState_ViewerType == DataChartViewerType.FileEntries)
			{
				ControlState_CurrentIndex = 0;
			}
			else if (ControlState_ViewerType == DataChartViewerType.Samples)
			{
				int index = WorkingProject.LogBookLedger.GetFirstEntry(ControlState_NavigationTypes);
				if(index>=0)
					ControlState_CurrentIndex = index;
			}
			OnWasEdited();
			OnFileSampleNavigation();
		}
		private void toolStripButton2_Click(object sender, EventArgs e)
		{
			if (ControlState_ViewerType == DataChartViewerType.FileEntries)
			{
				// No lower bound check here; this relies on UpdateGUI disabling the Previous
				// button at index 0 or below.
				ControlState_CurrentIndex--;
			}
			else if (ControlState_ViewerType == DataChartViewerType.Samples)
			{
				int index = WorkingProject.LogBookLedger.GetPrevEntry(ControlState_CurrentIndex, ControlState_NavigationTypes);
				if(index>=0)
					ControlState_CurrentIndex = index;
			}
			OnWasEdited();
			OnFileSampleNavigation();
		}
		private void toolStripButton3_Click(object sender, EventArgs e)
		{
			if (ControlState_ViewerType == DataChartViewerType.FileEntries)
			{
				// An increment past the end is clamped back to Count - 1 by the property setter.
				ControlState_CurrentIndex++;
			}
			else if (ControlState_ViewerType == DataChartViewerType.Samples)
			{
				int index = WorkingProject.LogBookLedger.GetNextEntry(ControlState_CurrentIndex, ControlState_NavigationTypes);
				if(index>=0)
					ControlState_CurrentIndex = index;
			}
			OnWasEdited();
			OnFileSampleNavigation();
		}
		private void toolStripButton4_Click(object sender, EventArgs e)
		{
			if (ControlState_ViewerType == DataChartViewerType.FileEntries)
			{
				// On an empty file list this yields -1, which is the "no selection" value.
				ControlState_CurrentIndex = WorkingProject.DataFileMetaData.Count - 1;
			}
			else if (ControlState_ViewerType == DataChartViewerType.Samples)
			{
				int index = WorkingProject.LogBookLedger.GetLastEntry(ControlState_NavigationTypes);
				if(index>=0)
					ControlState_CurrentIndex = index;
			}
			OnWasEdited();
			OnFileSampleNavigation();
		}


		/// <summary>
		/// Backed by the Automatic menu item's check state, which the designer sets to checked;
		/// UpdateGUI() reads it to decide whether the chart auto-zooms the Y axis.
		/// </summary>
		public bool AutomaticZoom
		{
			get
			{
				return automaticToolStripMenuItem.Checked;
			}
			set
			{
				automaticToolStripMenuItem.Checked = value;
			}
		}

		public void UpdateGUI()
		{ UpdateGUI(AutomaticZoom); }
		/// <summary>
		/// Order matters: toolbar state and label first, then the index is written back to the
		/// ledger, and only then is the chart given the new time range.
		/// </summary>
		public void UpdateGUI(bool AutoZoomY)
		{
			if (ControlState_ViewerType == DataChartViewerType.FileEntries)
			{
				tsddNav_CalibStandard.Visible = false;
				tsddNav_InterferStandards.Visible = false;
				tsddNav_SecStandards.Visible = false;
				tsddNav_Unknowns.Visible = false;
				tsddNav_GasBlank.Visible = false;
				tsddNav_Map.Visible = false;
				toolStripSeparator3.Visible = false;
			}
			else if (ControlState_ViewerType == DataChartViewerType.Samples)
			{
				// Each type drop-down is shown only when its sample type is in the navigation
				// filter, so a single-type viewer shows a single drop-down.
				tsddNav_CalibStandard.Visible = ControlState_NavigationTypes.Contains(SampleType.CalibrationStandard);
				tsddNav_InterferStandards.Visible = ControlState_NavigationTypes.Contains(SampleType.InterferenceStandard);
				tsddNav_SecStandards.Visible = ControlState_NavigationTypes.Contains(SampleType.SecondaryReferenceMaterial);
				tsddNav_Unknowns.Visible = ControlState_NavigationTypes.Contains(SampleType.Unknown);
				tsddNav_GasBlank.Visible = ControlState_NavigationTypes.Contains(SampleType.Background);
				tsddNav_Map.Visible = ControlState_NavigationTypes.Contains(SampleType.Map);
				toolStripSeparator3.Visible = true;
			}

			UpdateJumpButton();

			if (ControlState_ViewerType == DataChartViewerType.Samples)
			{ 
				// ControlState_CurrentIndex is -1 when the log is empty, and LBE is then null.
				LogBookEntry LBE = ControlState_CurrentIndex >= 0 ? WorkingProject.LogBookLedger.Log[ControlState_CurrentIndex] : null;
				// The label is 1-based: index 4 of 30 samples shows "Log Book: 5/30 - name", and
				// -1 shows "0/30 - " with no image.
				toolStripLabel1.Text = "Log Book: " + (ControlState_CurrentIndex + 1).ToString() + "/" + WorkingProject.LogBookLedger.Log.Count.ToString() + " - " + (LBE != null ? LBE.SampleName : "");
				toolStripLabel1.Image = LBE != null ? GUIHelpers.GetSampleTypeImage(LBE.MasterLogBookEntryType) : null;
				toolStripLabel1.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
				toolStripLabel1.ImageScaling = ToolStripItemImageScaling.None;

				// Enabling uses raw list position, not whether an entry of a navigation type
				// exists in that direction.
				if (ControlState_CurrentIndex <= 0)
				{
					tsbNav_FirstItem.Enabled = false;
					tsbNav_PrevItem.Enabled = false;
				}
				else
				{
					tsbNav_FirstItem.Enabled = true;
					tsbNav_PrevItem.Enabled = true;
				}
				if (ControlState_CurrentIndex >= WorkingProject.LogBookLedger.Log.Count - 1)
				{
					tsbNav_NextItem.Enabled = false;
					tsbNav_LastItem.Enabled = false;
				}
				else
				{
					tsbNav_NextItem.Enabled = true;
					tsbNav_LastItem.Enabled = true;
				}


			}
			else if (ControlState_ViewerType == DataChartViewerType.FileEntries)
			{
				// Same 1-based counter as the sample label, with the file name instead of the
				// sample name.
				toolStripLabel1.Text = "File Entry: " + (ControlState_CurrentIndex + 1).ToString() + "/" + WorkingProject.DataFileMetaData.Count.ToString() + " - " + (ControlState_CurrentIndex >= 0 ? WorkingProject.DataFileMetaData[ControlState_CurrentIndex].FileName : "");

				if (ControlState_CurrentIndex <= 0)
				{
					tsbNav_FirstItem.Enabled = false;
					tsbNav_PrevItem.Enabled = false;
				}
				else
				{
					tsbNav_FirstItem.Enabled = true;
					tsbNav_PrevItem.Enabled = true;
				}
				if (ControlState_CurrentIndex >= WorkingProject.DataFileMetaData.Count - 1)
				{
					tsbNav_NextItem.Enabled = false;
					tsbNav_LastItem.Enabled = false;
				}
				else
				{
					tsbNav_NextItem.Enabled = true;
					tsbNav_LastItem.Enabled = true;
				}
			}
			// Written back in both modes, so in FileEntries mode a file entry position is stored
			// in LastViewedLogBookSampleIndex.
			WorkingProject.LogBookLedger.LastViewedLogBookSampleIndex = ControlState_CurrentIndex;

			// With no valid selection or a null span the chart is not touched and keeps its
			// previous time range.
			if (ControlState_CurrentIndex >= 0)
			{
				TimePeriod Period = null;
				switch (ControlState_ViewerType)
				{
					case DataChartViewerType.FileEntries:
						if (ControlState_CurrentIndex >= 0 && ControlState_CurrentIndex < WorkingProject.DataFileMetaData.Count)
							Period = WorkingProject.DataFileMetaData[ControlState_CurrentIndex].Span;
						break;
					case DataChartViewerType.Samples:
						if (ControlState_CurrentIndex >= 0 && ControlState_CurrentIndex < WorkingProject.LogBookLedger.Log.Count)
							Period = WorkingProject.LogBookLedger.Log[ControlState_CurrentIndex].SampleSpan;
						break;
				}
				if (Period != null)
					dataChart1.SetTimeRange(Period, AutoZoomY);
			}




		}

		/// <summary>
		/// Only four type drop-downs are wired to these handlers; the Map and GasBlank drop-downs
		/// have no opening handler and their items no click handler.
		/// </summary>
		private void toolStripDropDownButton1_DropDownOpening(object sender, EventArgs e)
		{	// -it's correct that these methods are basically duplicates
			ActivateSampleNavigatorMenu(SampleType.CalibrationStandard, tsddNav_CalibStandard.DropDown);
		}
		private void toolStripDropDownButton2_DropDownOpening(object sender, EventArgs e)
		{
			ActivateSampleNavigatorMenu(SampleType.InterferenceStandard, tsddNav_InterferStandards.DropDown);
		}
		private void toolStripDropDownButton3_DropDownOpening(object sender, EventArgs e)
		{
			ActivateSampleNavigatorMenu(SampleType.SecondaryReferenceMaterial, tsddNav_SecStandards.DropDown);
		}
		private void TsddNav_Unknowns_DropDownOpening(object sender, EventArgs e)
		{
			ActivateSampleNavigatorMenu(SampleType.Unknown, tsddNav_Unknowns.DropDown);
		}
		/// <summary>
		/// Fills one type drop-down whose layout must be six items: First, Previous, Next, Last, a
		/// separator, and the "Sample..." list item at index 5. Any other count throws.
		/// </summary>
		private void ActivateSampleNavigatorMenu(SampleType Type, ToolStripDropDown DD)
		{
			if (DD.Items.Count != 6) throw new Exception("ActivateSampleNavigatorMenu not passed appropriate drop down.");

			// disable all and clear Tags, then next call will set all necessary items
			for (int c = 0; c < DD.Items.Count; c++)
			{
				// A Tag of -1 is rejected by ChooseSampleClick's range check, so stale targets
				// from an earlier opening can never fire.
				DD.Items[c].Tag = -1;
				DD.Items[c].Enabled = false;
			}

			int first = WorkingProject.LogBookLedger.GetFirstEntry(new List<SampleType>() { Type });
			// With no entry of this type everything stays disabled, including the list item, and
			// its old sub-items are left as they were.
			if (first < 0) return;

			int prev = WorkingProject.LogBookLedger.GetPrevEntry(ControlState_CurrentIndex, new List<SampleType>() { Type });
			int next = WorkingProject.LogBookLedger.GetNextEntry(ControlState_CurrentIndex, new List<SampleType>() { Type });
			int last = WorkingProject.LogBookLedger.GetLastEntry(new List<SampleType>() { Type });

			// An item pointing at the sample already shown stays disabled; the ledger's indexes
			// are stored in Tag for ChooseSampleClick.
			if (first >= 0 & ControlState_CurrentIndex != first)
			{
				DD.Items[0].Enabled = true;
				DD.Items[0].Tag = first;
			}
			if (prev >= 0 & ControlState_CurrentIndex != prev)
			{
				DD.Items[1].Enabled = true;
				DD.Items[1].Tag = prev;
			}
			if (next >= 0 & ControlState_CurrentIndex != next)
			{
				DD.Items[2].Enabled = true;
				DD.Items[2].Tag = next;
			}
			if (last >= 0 & ControlState_CurrentIndex != last)
			{
				DD.Items[3].Enabled = true;
				DD.Items[3].Tag = last;
			}

			// last item is the list of items
			ToolStripMenuItem ListItem = (ToolStripMenuItem)DD.Items[5];
			ListItem.DropDown.Items.Clear();

			// ensure we won't have more than a certain number of samples for UI responsiveness
			int MaxSamples = 50;
			int TotalCount = 0;
			// A first pass counts all matches so the notice can report the full total even though
			// the second loop stops early.
			for (int c = 0; c < WorkingProject.LogBookLedger.Log.Count; c++)
				if (WorkingProject.LogBookLedger.Log[c].LogBookEntryType.IsA(Type))
					TotalCount++;
			
			for (int c = 0; c < WorkingProject.LogBookLedger.Log.Count; c++)
			{
				if (WorkingProject.LogBookLedger.Log[c].LogBookEntryType.IsA(Type))
				{
					// Entries show the 1-based log position, the same numbering the jump box
					// accepts.
					ToolStripMenuItem ListEntryItem = new ToolStripMenuItem((c+1).ToString() + " - " + WorkingProject.LogBookLedger.Log[c].SampleName);
					ListEntryItem.Tag = c;
					// New items are created on every opening; the previous ones were removed by
					// the Clear above.
					ListEntryItem.Click += ChooseSampleClick;
					ListEntryItem.ImageScaling = ToolStripItemImageScaling.None;
					ListEntryItem.Image = GUIHelpers.GetSampleTypeImage(WorkingProject.LogBookLedger.Log[c].MasterLogBookEntryType);
					if (c == ControlState_CurrentIndex)
						ListEntryItem.Checked = true;
					
					ListItem.DropDown.Items.Add(ListEntryItem);
					
					// if we've hit the maximum allowable, indicate this in the list
					// and break from the loop
					if (ListItem.DropDown.Items.Count >= MaxSamples)
					{
						ListItem.DropDown.Items.Add(new ToolStripSeparator());
						ToolStripMenuItem AppendItem = new ToolStripMenuItem("Showing " + MaxSamples.ToString() + " of " + TotalCount.ToString() + " samples...");
						AppendItem.Font = new Font(AppendItem.Font, FontStyle.Italic);
						AppendItem.ForeColor = System.Drawing.SystemColors.ControlDark;
						ListItem.DropDown.Items.Add(AppendItem);
						break;
					}
				}
			}

			// Only disabled when no entry was added, which the early return above already rules
			// out.
			ListItem.Enabled = ListItem.DropDown.Items.Count > 0;
		}
		/// <summary>
		/// Shared click handler for the drop-down navigation items and the generated list entries;
		/// Tag holds the target log position as an int.
		/// </summary>
		private void ChooseSampleClick(object sender, EventArgs e)
		{
			ToolStripItem Item = sender as ToolStripItem;

			// Designer items keep a null Tag until their drop-down has been opened once.
			if (Item.Tag == null) return;

			int SelectedIndex = (int)Item.Tag;

			// Checked only against the log, because these menus exist only for sample navigation.
			if (SelectedIndex >= 0 && SelectedIndex < WorkingProject.LogBookLedger.Log.Count)
			{
				ControlState_CurrentIndex = SelectedIndex;
				OnWasEdited();
				OnFileSampleNavigation();
			}
		}

		private void tsbJumpToInput_TextChanged(object sender, EventArgs e)
		{
			UpdateJumpButton();
		}
		public void UpdateJumpButton()
		{
			// The Find button is enabled only when the box holds non-whitespace text.
			btnJumpTo.Enabled = tsbJumpToInput.Text.Trim().Length > 0;
		}
		/// <summary>
		/// Tries the input as a 1-based position first ("3" selects index 2), which in Samples mode
		/// must also match a navigation type. If that fails, the same text is used as a
		/// case-insensitive substring search.
		/// </summary>
		private void btnJumpTo_Click(object sender, EventArgs e)
		{
			string SearchInput = tsbJumpToInput.Text.Trim().ToLowerInvariant();
			if (SearchInput.Length <= 0)
				return;
			
			// try converting
			int TargetFile;
			if (Parsing.TryParseInt(SearchInput, out TargetFile))
			{
				// The input is 1-based while the index is 0-based.
				TargetFile--;

				// if out of bounds, fails
				if (ControlState_ViewerType == DataChartViewerType.FileEntries)
				{
					if (TargetFile >= 0 & TargetFile <= WorkingProject.DataFileMetaData.Count-1)
					{
						ControlState_CurrentIndex = TargetFile;
						OnWasEdited();
						OnFileSampleNavigation();
						return;
					}
				}
				else if (ControlState_ViewerType == DataChartViewerType.Samples)
				{
					if (TargetFile >= 0 & TargetFile <= WorkingProject.LogBookLedger.Log.Count-1)
					{
						if (WorkingProject.LogBookLedger.Log[TargetFile].LogBookEntryType.IsA(ControlState_NavigationTypes))
						{
							ControlState_CurrentIndex = TargetFile;
							OnWasEdited();
							OnFileSampleNavigation();
							return;
						}
					}
				}
				
			}

			// search
			if (ControlState_ViewerType == DataChartViewerType.FileEntries)
			{
				// When the current item already matches, the search starts after it, so repeated
				// presses act as "find next". It does not wrap around: after the last match the
				// search fails.
				bool StartAfterCurrentPos = false;

				string CurrentText = "";
				// File entries are matched on EntryName, falling back to FileName when EntryName
				// is empty; entries with neither are skipped below.
				if (ControlState_CurrentIndex >= 0 && !string.IsNullOrEmpty(WorkingProject.DataFileMetaData[ControlState_CurrentIndex].EntryName))
					CurrentText = WorkingProject.DataFileMetaData[ControlState_CurrentIndex].EntryName.ToLowerInvariant();
				else if (ControlState_CurrentIndex >= 0 && !string.IsNullOrEmpty(WorkingProject.DataFileMetaData[ControlState_CurrentIndex].FileName))
					CurrentText = WorkingProject.DataFileMetaData[ControlState_CurrentIndex].FileName.ToLowerInvariant();

				if (CurrentText.Contains(SearchInput))
					StartAfterCurrentPos = true;

				foreach (FileEntryMetaData File in WorkingProject.DataFileMetaData)
				{
					// Positions come from IndexOf rather than a loop counter.
					if (!StartAfterCurrentPos || WorkingProject.DataFileMetaData.IndexOf(File) > ControlState_CurrentIndex)
					{
						string SearchText = "";
						if (!string.IsNullOrEmpty(File.EntryName))
							SearchText = File.EntryName.ToLowerInvariant();
						else if (!string.IsNullOrEmpty(File.FileName))
							SearchText = File.FileName.ToLowerInvariant();
						else continue;

						if (SearchText.Contains(SearchInput))
						{
							ControlState_CurrentIndex = WorkingProject.DataFileMetaData.IndexOf(File);
							OnWasEdited();
							OnFileSampleNavigation();
							return;
						}
					}
				}

				// A miss is only reported to the project's action log; the index and the view stay
				// unchanged.
				WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv2_Error, "The search term \"" + SearchInput + "\" was not found in any filename or file entry.");

			}
			else if (ControlState_ViewerType == DataChartViewerType.Samples)
			{
				bool StartAfterCurrentPos = false;

				if (ControlState_CurrentIndex >= 0 && !string.IsNullOrEmpty(WorkingProject.LogBookLedger.Log[ControlState_CurrentIndex].SampleName) && WorkingProject.LogBookLedger.Log[ControlState_CurrentIndex].SampleName.ToLowerInvariant().Contains(SearchInput))
					StartAfterCurrentPos = true;

				foreach (LogBookEntry Entry in WorkingProject.LogBookLedger.Log)
				{
					// The search skips entries outside the navigation types or without a sample
					// name, and uses the same find-next rule as the file branch.
					if (!StartAfterCurrentPos || WorkingProject.LogBookLedger.Log.IndexOf(Entry) > ControlState_CurrentIndex)
					{ 
						if(Entry.LogBookEntryType.IsA(ControlState_NavigationTypes))
							if (!string.IsNullOrEmpty(Entry.SampleName))
								if (Entry.SampleName.ToLowerInvariant().Contains(SearchInput))
								{
									ControlState_CurrentIndex = WorkingProject.LogBookLedger.Log.IndexOf(Entry);
									OnWasEdited();
									OnFileSampleNavigation();
									return;
								}
					}				
				}

				WorkingProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv2_Error, "The search term \"" + SearchInput + "\" was not found in any sample log entry.");
			}
		}

		private void tsbJumpToInput_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter runs the same path as the Find button; the sender argument is not used.
			if (e.KeyData == Keys.Enter)
			{
				btnJumpTo_Click(null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Fit to Signal only raises the events; the refit happens when UpdateGUI reapplies the
		/// current time range using AutomaticZoom.
		/// </summary>
		private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
		{
			OnWasEdited();
			OnFileSampleNavigation();
		}

		/// <summary>
		/// CheckOnClick toggles the check by itself; the new value is read on the next UpdateGUI().
		/// </summary>
		private void automaticToolStripMenuItem_Click(object sender, EventArgs e)
		{	// no event necessary, handled by update
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the designer's component container when it exists, then the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsbNav_FirstItem = new System.Windows.Forms.ToolStripButton();
			this.tsbNav_PrevItem = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsddNav_CalibStandard = new System.Windows.Forms.ToolStripDropDownButton();
			this.firstToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.previousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.nextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.sampleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tsddNav_InterferStandards = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.sampleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.tsddNav_SecStandards = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.sampleToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.tsddNav_Unknowns = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.sampleToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.tsddNav_Map = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
			this.tsddNav_GasBlank = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbNav_NextItem = new System.Windows.Forms.ToolStripButton();
			this.tsbNav_LastItem = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbJumpToInput = new System.Windows.Forms.ToolStripTextBox();
			this.btnJumpTo = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.dataChart1 = new LorsaNor.DataChart();
			this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
			this.automaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsbNav_FirstItem,
			this.tsbNav_PrevItem,
			this.toolStripSeparator2,
			this.tsddNav_CalibStandard,
			this.tsddNav_InterferStandards,
			this.tsddNav_SecStandards,
			this.tsddNav_Unknowns,
			this.tsddNav_Map,
			this.tsddNav_GasBlank,
			this.toolStripSeparator3,
			this.tsbNav_NextItem,
			this.tsbNav_LastItem,
			this.toolStripSeparator8,
			this.tsbJumpToInput,
			this.btnJumpTo,
			this.toolStripSeparator1,
			this.toolStripLabel1,
			this.toolStripSplitButton1});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(1051, 39);
			this.toolStrip1.TabIndex = 5;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tsbNav_FirstItem
			// 
			this.tsbNav_FirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbNav_FirstItem.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
			this.tsbNav_FirstItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbNav_FirstItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbNav_FirstItem.Name = "tsbNav_FirstItem";
			this.tsbNav_FirstItem.Size = new System.Drawing.Size(36, 36);
			this.tsbNav_FirstItem.Text = "First";
			this.tsbNav_FirstItem.Click += new System.EventHandler(this.toolStripButton1_Click);
			// 
			// tsbNav_PrevItem
			// 
			this.tsbNav_PrevItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbNav_PrevItem.Image = LorsaNor_Icons_v1.GoToLeft_32;
			this.tsbNav_PrevItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbNav_PrevItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbNav_PrevItem.Name = "tsbNav_PrevItem";
			this.tsbNav_PrevItem.Size = new System.Drawing.Size(36, 36);
			this.tsbNav_PrevItem.Text = "Previous";
			this.tsbNav_PrevItem.Click += new System.EventHandler(this.toolStripButton2_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
			// 
			// tsddNav_CalibStandard
			// 
			this.tsddNav_CalibStandard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsddNav_CalibStandard.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.firstToolStripMenuItem,
			this.previousToolStripMenuItem,
			this.nextToolStripMenuItem,
			this.lastToolStripMenuItem,
			this.toolStripSeparator4,
			this.sampleToolStripMenuItem});
			this.tsddNav_CalibStandard.Image = LorsaNor_Icons_v1.SampleType_CalibrationStandard_32;
			this.tsddNav_CalibStandard.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsddNav_CalibStandard.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsddNav_CalibStandard.Name = "tsddNav_CalibStandard";
			this.tsddNav_CalibStandard.Size = new System.Drawing.Size(45, 36);
			this.tsddNav_CalibStandard.DropDownOpening += new System.EventHandler(this.toolStripDropDownButton1_DropDownOpening);
			// 
			// firstToolStripMenuItem
			// 
			this.firstToolStripMenuItem.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
			this.firstToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.firstToolStripMenuItem.Name = "firstToolStripMenuItem";
			this.firstToolStripMenuItem.Size = new System.Drawing.Size(138, 38);
			this.firstToolStripMenuItem.Text = "First";
			this.firstToolStripMenuItem.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// previousToolStripMenuItem
			// 
			this.previousToolStripMenuItem.Image = LorsaNor_Icons_v1.GoToLeft_32;
			this.previousToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.previousToolStripMenuItem.Name = "previousToolStripMenuItem";
			this.previousToolStripMenuItem.Size = new System.Drawing.Size(138, 38);
			this.previousToolStripMenuItem.Text = "Previous";
			this.previousToolStripMenuItem.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// nextToolStripMenuItem
			// 
			this.nextToolStripMenuItem.Image = LorsaNor_Icons_v1.GoToRight_32;
			this.nextToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.nextToolStripMenuItem.Name = "nextToolStripMenuItem";
			this.nextToolStripMenuItem.Size = new System.Drawing.Size(138, 38);
			this.nextToolStripMenuItem.Text = "Next";
			this.nextToolStripMenuItem.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// lastToolStripMenuItem
			// 
			this.lastToolStripMenuItem.Image = LorsaNor_Icons_v1.GoToRightLast_32;
			this.lastToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.lastToolStripMenuItem.Name = "lastToolStripMenuItem";
			this.lastToolStripMenuItem.Size = new System.Drawing.Size(138, 38);
			this.lastToolStripMenuItem.Text = "Last";
			this.lastToolStripMenuItem.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(135, 6);
			// 
			// sampleToolStripMenuItem
			// 
			this.sampleToolStripMenuItem.Name = "sampleToolStripMenuItem";
			this.sampleToolStripMenuItem.Size = new System.Drawing.Size(138, 38);
			this.sampleToolStripMenuItem.Text = "Sample...";
			// 
			// tsddNav_InterferStandards
			// 
			this.tsddNav_InterferStandards.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsddNav_InterferStandards.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem1,
			this.toolStripMenuItem2,
			this.toolStripMenuItem3,
			this.toolStripMenuItem4,
			this.toolStripSeparator5,
			this.sampleToolStripMenuItem1});
			this.tsddNav_InterferStandards.Image = LorsaNor_Icons_v1.SampleType_InterferenceStandard_32;
			this.tsddNav_InterferStandards.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsddNav_InterferStandards.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsddNav_InterferStandards.Name = "tsddNav_InterferStandards";
			this.tsddNav_InterferStandards.Size = new System.Drawing.Size(45, 36);
			this.tsddNav_InterferStandards.DropDownOpening += new System.EventHandler(this.toolStripDropDownButton2_DropDownOpening);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
			this.toolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem1.Text = "First";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Image = LorsaNor_Icons_v1.GoToLeft_32;
			this.toolStripMenuItem2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem2.Text = "Previous";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Image = LorsaNor_Icons_v1.GoToRight_32;
			this.toolStripMenuItem3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem3.Text = "Next";
			this.toolStripMenuItem3.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Image = LorsaNor_Icons_v1.GoToRightLast_32;
			this.toolStripMenuItem4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem4.Text = "Last";
			this.toolStripMenuItem4.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(135, 6);
			// 
			// sampleToolStripMenuItem1
			// 
			this.sampleToolStripMenuItem1.Name = "sampleToolStripMenuItem1";
			this.sampleToolStripMenuItem1.Size = new System.Drawing.Size(138, 38);
			this.sampleToolStripMenuItem1.Text = "Sample...";
			// 
			// tsddNav_SecStandards
			// 
			this.tsddNav_SecStandards.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsddNav_SecStandards.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem5,
			this.toolStripMenuItem6,
			this.toolStripMenuItem7,
			this.toolStripMenuItem8,
			this.toolStripSeparator6,
			this.sampleToolStripMenuItem2});
			this.tsddNav_SecStandards.Image = LorsaNor_Icons_v1.SampleType_SecondaryStandard_32;
			this.tsddNav_SecStandards.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsddNav_SecStandards.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsddNav_SecStandards.Name = "tsddNav_SecStandards";
			this.tsddNav_SecStandards.Size = new System.Drawing.Size(45, 36);
			this.tsddNav_SecStandards.DropDownOpening += new System.EventHandler(this.toolStripDropDownButton3_DropDownOpening);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
			this.toolStripMenuItem5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem5.Text = "First";
			this.toolStripMenuItem5.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Image = LorsaNor_Icons_v1.GoToLeft_32;
			this.toolStripMenuItem6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem6.Text = "Previous";
			this.toolStripMenuItem6.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// toolStripMenuItem7
			// 
			this.toolStripMenuItem7.Image = LorsaNor_Icons_v1.GoToRight_32;
			this.toolStripMenuItem7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem7.Text = "Next";
			this.toolStripMenuItem7.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// toolStripMenuItem8
			// 
			this.toolStripMenuItem8.Image = LorsaNor_Icons_v1.GoToRightLast_32;
			this.toolStripMenuItem8.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem8.Text = "Last";
			this.toolStripMenuItem8.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(135, 6);
			// 
			// sampleToolStripMenuItem2
			// 
			this.sampleToolStripMenuItem2.Name = "sampleToolStripMenuItem2";
			this.sampleToolStripMenuItem2.Size = new System.Drawing.Size(138, 38);
			this.sampleToolStripMenuItem2.Text = "Sample...";
			// 
			// tsddNav_Unknowns
			// 
			this.tsddNav_Unknowns.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsddNav_Unknowns.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem9,
			this.toolStripMenuItem10,
			this.toolStripMenuItem11,
			this.toolStripMenuItem12,
			this.toolStripSeparator7,
			this.sampleToolStripMenuItem3});
			this.tsddNav_Unknowns.Image = LorsaNor_Icons_v1.SampleType_Unknown_32;
			this.tsddNav_Unknowns.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsddNav_Unknowns.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsddNav_Unknowns.Name = "tsddNav_Unknowns";
			this.tsddNav_Unknowns.Size = new System.Drawing.Size(45, 36);
			this.tsddNav_Unknowns.DropDownOpening += new System.EventHandler(this.TsddNav_Unknowns_DropDownOpening);
			// 
			// toolStripMenuItem9
			// 
			this.toolStripMenuItem9.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
			this.toolStripMenuItem9.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			this.toolStripMenuItem9.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem9.Text = "First";
			this.toolStripMenuItem9.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// toolStripMenuItem10
			// 
			this.toolStripMenuItem10.Image = LorsaNor_Icons_v1.GoToLeft_32;
			this.toolStripMenuItem10.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			this.toolStripMenuItem10.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem10.Text = "Previous";
			this.toolStripMenuItem10.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// toolStripMenuItem11
			// 
			this.toolStripMenuItem11.Image = LorsaNor_Icons_v1.GoToRight_32;
			this.toolStripMenuItem11.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem11.Name = "toolStripMenuItem11";
			this.toolStripMenuItem11.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem11.Text = "Next";
			this.toolStripMenuItem11.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// toolStripMenuItem12
			// 
			this.toolStripMenuItem12.Image = LorsaNor_Icons_v1.GoToRightLast_32;
			this.toolStripMenuItem12.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem12.Name = "toolStripMenuItem12";
			this.toolStripMenuItem12.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem12.Text = "Last";
			this.toolStripMenuItem12.Click += new System.EventHandler(this.ChooseSampleClick);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(135, 6);
			// 
			// sampleToolStripMenuItem3
			// 
			this.sampleToolStripMenuItem3.Name = "sampleToolStripMenuItem3";
			this.sampleToolStripMenuItem3.Size = new System.Drawing.Size(138, 38);
			this.sampleToolStripMenuItem3.Text = "Sample...";
			// 
			// tsddNav_Map
			// 
			this.tsddNav_Map.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsddNav_Map.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem13,
			this.toolStripMenuItem14,
			this.toolStripMenuItem15,
			this.toolStripMenuItem16,
			this.toolStripSeparator9,
			this.toolStripMenuItem17});
			this.tsddNav_Map.Image = LorsaNor_Icons_v1.SampleType_Map_32;
			this.tsddNav_Map.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsddNav_Map.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsddNav_Map.Name = "tsddNav_Map";
			this.tsddNav_Map.Size = new System.Drawing.Size(45, 36);
			// 
			// toolStripMenuItem13
			// 
			this.toolStripMenuItem13.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
			this.toolStripMenuItem13.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem13.Name = "toolStripMenuItem13";
			this.toolStripMenuItem13.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem13.Text = "First";
			// 
			// toolStripMenuItem14
			// 
			this.toolStripMenuItem14.Image = LorsaNor_Icons_v1.GoToLeft_32;
			this.toolStripMenuItem14.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem14.Name = "toolStripMenuItem14";
			this.toolStripMenuItem14.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem14.Text = "Previous";
			// 
			// toolStripMenuItem15
			// 
			this.toolStripMenuItem15.Image = LorsaNor_Icons_v1.GoToRight_32;
			this.toolStripMenuItem15.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem15.Name = "toolStripMenuItem15";
			this.toolStripMenuItem15.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem15.Text = "Next";
			// 
			// toolStripMenuItem16
			// 
			this.toolStripMenuItem16.Image = LorsaNor_Icons_v1.GoToRightLast_32;
			this.toolStripMenuItem16.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem16.Name = "toolStripMenuItem16";
			this.toolStripMenuItem16.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem16.Text = "Last";
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(135, 6);
			// 
			// toolStripMenuItem17
			// 
			this.toolStripMenuItem17.Name = "toolStripMenuItem17";
			this.toolStripMenuItem17.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem17.Text = "Sample...";
			// 
			// tsddNav_GasBlank
			// 
			this.tsddNav_GasBlank.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsddNav_GasBlank.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem18,
			this.toolStripMenuItem19,
			this.toolStripMenuItem20,
			this.toolStripMenuItem21,
			this.toolStripSeparator10,
			this.toolStripMenuItem22});
			this.tsddNav_GasBlank.Image = LorsaNor_Icons_v1.SampleType_Background_32;
			this.tsddNav_GasBlank.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsddNav_GasBlank.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsddNav_GasBlank.Name = "tsddNav_GasBlank";
			this.tsddNav_GasBlank.Size = new System.Drawing.Size(45, 36);
			// 
			// toolStripMenuItem18
			// 
			this.toolStripMenuItem18.Image = LorsaNor_Icons_v1.GoToLeftFirst_32;
			this.toolStripMenuItem18.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem18.Name = "toolStripMenuItem18";
			this.toolStripMenuItem18.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem18.Text = "First";
			// 
			// toolStripMenuItem19
			// 
			this.toolStripMenuItem19.Image = LorsaNor_Icons_v1.GoToLeft_32;
			this.toolStripMenuItem19.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem19.Name = "toolStripMenuItem19";
			this.toolStripMenuItem19.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem19.Text = "Previous";
			// 
			// toolStripMenuItem20
			// 
			this.toolStripMenuItem20.Image = LorsaNor_Icons_v1.GoToRight_32;
			this.toolStripMenuItem20.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem20.Name = "toolStripMenuItem20";
			this.toolStripMenuItem20.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem20.Text = "Next";
			// 
			// toolStripMenuItem21
			// 
			this.toolStripMenuItem21.Image = LorsaNor_Icons_v1.GoToRightLast_32;
			this.toolStripMenuItem21.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem21.Name = "toolStripMenuItem21";
			this.toolStripMenuItem21.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem21.Text = "Last";
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(135, 6);
			// 
			// toolStripMenuItem22
			// 
			this.toolStripMenuItem22.Name = "toolStripMenuItem22";
			this.toolStripMenuItem22.Size = new System.Drawing.Size(138, 38);
			this.toolStripMenuItem22.Text = "Sample...";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
			// 
			// tsbNav_NextItem
			// 
			this.tsbNav_NextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbNav_NextItem.Image = LorsaNor_Icons_v1.GoToRight_32;
			this.tsbNav_NextItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbNav_NextItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbNav_NextItem.Name = "tsbNav_NextItem";
			this.tsbNav_NextItem.Size = new System.Drawing.Size(36, 36);
			this.tsbNav_NextItem.Text = "Next";
			this.tsbNav_NextItem.Click += new System.EventHandler(this.toolStripButton3_Click);
			// 
			// tsbNav_LastItem
			// 
			this.tsbNav_LastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbNav_LastItem.Image = LorsaNor_Icons_v1.GoToRightLast_32;
			this.tsbNav_LastItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsbNav_LastItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbNav_LastItem.Name = "tsbNav_LastItem";
			this.tsbNav_LastItem.Size = new System.Drawing.Size(36, 36);
			this.tsbNav_LastItem.Text = "Last";
			this.tsbNav_LastItem.Click += new System.EventHandler(this.toolStripButton4_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(6, 39);
			// 
			// tsbJumpToInput
			// 
			this.tsbJumpToInput.Name = "tsbJumpToInput";
			this.tsbJumpToInput.Size = new System.Drawing.Size(100, 39);
			this.tsbJumpToInput.ToolTipText = "Enter file number or part of filename";
			this.tsbJumpToInput.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tsbJumpToInput_KeyDown);
			this.tsbJumpToInput.TextChanged += new System.EventHandler(this.tsbJumpToInput_TextChanged);
			// 
			// btnJumpTo
			// 
			this.btnJumpTo.Image = LorsaNor_Icons_v1.Search_32;
			this.btnJumpTo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.btnJumpTo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnJumpTo.Name = "btnJumpTo";
			this.btnJumpTo.Size = new System.Drawing.Size(102, 36);
			this.btnJumpTo.Text = "Find Next...";
			this.btnJumpTo.Click += new System.EventHandler(this.btnJumpTo_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Padding = new System.Windows.Forms.Padding(12, 0, 12, 0);
			this.toolStripLabel1.Size = new System.Drawing.Size(81, 36);
			this.toolStripLabel1.Text = "File 1 / 10";
			// 
			// dataChart1
			// 
			this.dataChart1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.dataChart1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataChart1.Location = new System.Drawing.Point(0, 39);
			this.dataChart1.Name = "dataChart1";
			this.dataChart1.Size = new System.Drawing.Size(1051, 704);
			this.dataChart1.TabIndex = 4;
			// 
			// toolStripSplitButton1
			// 
			this.toolStripSplitButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripSplitButton1.AutoToolTip = false;
			this.toolStripSplitButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.automaticToolStripMenuItem});
			this.toolStripSplitButton1.Image = LorsaNor_Icons_v1.ZoomOptimal_32;
			this.toolStripSplitButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripSplitButton1.Name = "toolStripSplitButton1";
			this.toolStripSplitButton1.Size = new System.Drawing.Size(48, 36);
			this.toolStripSplitButton1.Text = "Fit to Signal";
			this.toolStripSplitButton1.ButtonClick += new System.EventHandler(this.toolStripSplitButton1_ButtonClick);
			// 
			// automaticToolStripMenuItem
			// 
			this.automaticToolStripMenuItem.Checked = true;
			this.automaticToolStripMenuItem.CheckOnClick = true;
			this.automaticToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.automaticToolStripMenuItem.Name = "automaticToolStripMenuItem";
			this.automaticToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
			this.automaticToolStripMenuItem.Text = "Automatic";
			this.automaticToolStripMenuItem.Click += new System.EventHandler(this.automaticToolStripMenuItem_Click);
			// 
			// DataChartViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.dataChart1);
			this.Controls.Add(this.toolStrip1);
			this.Name = "DataChartViewer";
			this.Size = new System.Drawing.Size(1051, 743);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsbNav_FirstItem;
		private System.Windows.Forms.ToolStripButton tsbNav_PrevItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton tsbNav_NextItem;
		private System.Windows.Forms.ToolStripButton tsbNav_LastItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		/// <summary>
		/// Public, so a host can reach the chart directly besides going through this viewer.
		/// </summary>
		public DataChart dataChart1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripDropDownButton tsddNav_CalibStandard;
		private System.Windows.Forms.ToolStripMenuItem firstToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem previousToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem nextToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem lastToolStripMenuItem;
		private System.Windows.Forms.ToolStripDropDownButton tsddNav_InterferStandards;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
		private System.Windows.Forms.ToolStripDropDownButton tsddNav_SecStandards;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
		private System.Windows.Forms.ToolStripDropDownButton tsddNav_Unknowns;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem sampleToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem sampleToolStripMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem sampleToolStripMenuItem2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripTextBox tsbJumpToInput;
		private System.Windows.Forms.ToolStripButton btnJumpTo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem sampleToolStripMenuItem3;
		private System.Windows.Forms.ToolStripDropDownButton tsddNav_Map;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
		private System.Windows.Forms.ToolStripDropDownButton tsddNav_GasBlank;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem18;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem19;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem20;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem21;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem22;
		private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
		private System.Windows.Forms.ToolStripMenuItem automaticToolStripMenuItem;
	}
}
