/*
 * Shows one list that merges the current project's action log with the system log, filtered by
 * four level toggles and ordered by ActionLogItem's own sort, then reversed. The constructor
 * subscribes to static ActionLogDispatcher events, and MyDispose, called from Dispose, removes
 * them. The handlers re-post themselves to the UI thread through the top-level form's BeginInvoke
 * before touching controls. A new item can also open an ActionLogDialog when its level reaches the
 * pop-up threshold, which is stored in LorsaNor_Settings and mirrored by the toolbar combo box.
 * Nothing is listed until SetCurrentProject supplies a project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib.ActionLog;
using LADRlib;
using LorsaNor.Helpers;

namespace LorsaNor
{
	public partial class ActionLogPanel : UserControl
	{
		#region Construction

		private Project WorkingProject;

		public ActionLogPanel()
		{
			InitializeComponent();

			// The combo's selected index is saved as the threshold and later cast to ErrorLevel,
			// so the order of these items decides which index means which level.
			toolStripComboBox1.Items.Clear();
			foreach(string s in ActionLogHelper.NiceLevelList)
				toolStripComboBox1.Items.Add(s);

			ActionLogDispatcher.NewActionLogItem += new NewActionLogItemEventHandler(ActionLog_AddNewItem);
			ActionLogDispatcher.UpdatedActionLog += new EventHandler(ActionLog_UpdateEntireLog);
		}

		private void SystemLog_UpdatedSystemLog(object sender, EventArgs e)
		{
			UpdateList();
		}

		private void MyDispose(bool disposing)
		{
			// Removing with new delegate instances works because delegate equality compares target
			// and method, so the static events stop holding this panel.
			ActionLogDispatcher.NewActionLogItem -= new NewActionLogItemEventHandler(ActionLog_AddNewItem);
			ActionLogDispatcher.UpdatedActionLog -= new EventHandler(ActionLog_UpdateEntireLog);
		}

		#endregion

		#region Action Log Callback Functions

		public void SetCurrentProject(Project _WorkingProject)
		{
			WorkingProject = _WorkingProject;
			UpdateList();
		}

		/// <summary>
		/// Event handler to add a new item to the action log panel.  This will also handle showing message boxes
		/// if they are turned on.  Some new batch of items may cause more than one pop-up message depending
		/// on how things are configured.
		/// </summary>
		void ActionLog_AddNewItem(LADRlib.ActionLog.NewActionLogItemEventHandlerEventArgs e)
		{
			if(!e.ShowDialogueBoxes && !e.UpdateGUIList)
				return;

			// An item pops up only if its Level is not below this threshold and it has not already
			// been Displayed; otherwise only the list may refresh.
			ErrorLevel _ErrorThreshold = (ErrorLevel)LorsaNor_Settings.Default.ActionLogPanelLastNotificationThreshold;

			//Don't pop it up if it's only supposed to be informational... or it already got displayed.
			bool _ShowDialog = e.ShowDialogueBoxes && !(e.NewItem.Level < _ErrorThreshold || e.NewItem.Displayed == true);
			if(!_ShowDialog && !e.UpdateGUIList)
				return;

			Form TopLevelForm = FindForm();
			// With no hosting form yet, the item gets neither a dialog nor a refresh here.
			if(TopLevelForm == null)
			{
				return;
			}
			else if(TopLevelForm.InvokeRequired)
			{
				// Re-entering on the UI thread repeats the checks above there before any control
				// is used.
				TopLevelForm.BeginInvoke(new Action(() => { ActionLog_AddNewItem(e); } ));
				return;
			}

			if(_ShowDialog)
			{
				CrossThreadDialogManager.PrepareForPopup();
				using(ActionLogDialog dlg = new ActionLogDialog(WorkingProject, e.NewItem))
				{
					dlg.ShowDialog(FormTracker.TopForm);
				}
				// The dialog runs modally, so the combo is re-synced with the stored threshold
				// once it closes.
				UpdateThresholdChooserFromSettings();
				// Marking the item Displayed keeps later events for it from opening another
				// pop-up.
				e.NewItem.Displayed = true;
			}

			if(e.UpdateGUIList)
				UpdateList();
		}

		void ActionLog_UpdateEntireLog(object sender, EventArgs e)
		{
			Form TopLevelForm = this.FindForm();
			if(TopLevelForm != null && TopLevelForm.InvokeRequired)
			{
				TopLevelForm.BeginInvoke(new Action(() =>
				{
					ActionLog_UpdateEntireLog(sender, e);
				}));
				return;
			}

			UpdateList();
		}

		private void UpdateList()
		{
			if(WorkingProject == null)
				return;

			// Tagging each log's source fills the Log column, so merged rows stay distinguishable.
			WorkingProject.ProjectActionLog.SetSource(ActionLogSource.Project);
			LADRlibSystem.SystemLog.SetSource(ActionLogSource.System);

			List<ActionLogItem> ItemsToShow = new List<ActionLogItem>();
			ItemsToShow.AddRange(WorkingProject.ProjectActionLog.GetLog(tsbShowInfo.Checked, tsbShowWarning.Checked, tsbShowError.Checked, tsbShowCritical.Checked));
			ItemsToShow.AddRange(LADRlibSystem.SystemLog.GetLog(tsbShowInfo.Checked, tsbShowWarning.Checked, tsbShowError.Checked, tsbShowCritical.Checked));

			ItemsToShow.Sort();
			ItemsToShow.Reverse();
			// Passing true asks ObjectListView to keep its selection and scroll state across the
			// refresh.
			olvActionLogList.SetObjects(ItemsToShow, true);

			UpdateThresholdChooserFromSettings();
			this.Invalidate();
		}

		public void UpdateThresholdChooserFromSettings()
		{
			try
			{
				// Assigning only when different avoids raising SelectedIndexChanged, which would
				// write the setting back.
				if(LorsaNor_Settings.Default.ActionLogPanelLastNotificationThreshold != toolStripComboBox1.SelectedIndex)
					toolStripComboBox1.SelectedIndex = LorsaNor_Settings.Default.ActionLogPanelLastNotificationThreshold;
			}
			catch
			{
				// An out-of-range stored index throws, so the first item is chosen; its change
				// event then saves 0 as the threshold.
				toolStripComboBox1.SelectedIndex = 0;
			}
		}

		#endregion

		#region Callback Functions

		private void toolStripButton2_Click(object sender, EventArgs e)
		{
			if(WorkingProject != null)
				WorkingProject.ClearActionLog(false);
			LADRlibSystem.ClearSystemLog(true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// The two lines at y=1 and y=3 sit inside the 6-pixel top padding above the toolbar.
			e.Graphics.DrawLine(System.Drawing.SystemPens.ControlDark, new System.Drawing.Point(0, 1), new System.Drawing.Point(this.Width, 1));
			e.Graphics.DrawLine(System.Drawing.SystemPens.ControlDark, new System.Drawing.Point(0, 3), new System.Drawing.Point(this.Width, 3));
		}

		private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			LorsaNor_Settings.Default.ActionLogPanelLastNotificationThreshold = toolStripComboBox1.SelectedIndex;
		}

		private void toolStripButton1_Click(object sender, EventArgs e)
		{
			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// A header block with time, project and profile precedes the CSV rows of the
					// list; any exception, or its inner one, is shown in a pop-up.
					System.IO.StreamWriter _writer = new System.IO.StreamWriter(saveFileDialog1.FileName);
					_writer.WriteLine("-----------------------------------------------------------------------------------------------");
					_writer.WriteLine("LADRlib Action Log File " + DateTime.Now.ToString());
					_writer.WriteLine("Project: " + WorkingProject.ProjectFileName);
					_writer.WriteLine("Profile: " + ProfileManager.CurrentWorkingFilename);
					_writer.WriteLine("-----------------------------------------------------------------------------------------------");

					TableSave.SaveAsCSVAutoInvoke(olvActionLogList, _writer);
					_writer.Close();
				}
				catch(Exception ex)
				{
					CrossThreadDialogManager.ShowPopUp(this.ParentForm, "The ActionLog file cold not be saved. The error message was:\n\n" + (ex.InnerException ?? ex).ToString(), "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		#endregion

		private void olvActionLogList_CellClick(object sender, CellClickEventArgs e)
		{
			// Only a double-click opens the item in a dialog that does not close itself, and
			// Handled stops further processing of the click.
			if(e.ClickCount == 2)
			{
				ActionLogItem LogEntry = e.Model as ActionLogItem;

				CrossThreadDialogManager.PrepareForPopup();
				using(ActionLogDialog dlg = new ActionLogDialog(WorkingProject, LogEntry))
				{
					dlg.DoNotAutoClose = true;
					dlg.ShowDialog(FormTracker.TopForm);
				}
				UpdateThresholdChooserFromSettings();
				e.Handled = true;
			}
		}

		/// <summary>
		/// All four level toggles share this handler, and the new Checked states are read inside
		/// UpdateList.
		/// </summary>
		private void toolStripButton6_Click(object sender, EventArgs e)
		{
			UpdateList();
		}
	}
}
