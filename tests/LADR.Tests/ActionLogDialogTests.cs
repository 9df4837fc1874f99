/*
 * Checks that the pop-up for a new action log entry acknowledges that entry and hands the
 * threshold chosen in it back to the panel, and that the new threshold then governs later entries.
 * The panel's private threshold box is read by field name, and its starting index is put back at
 * the end.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.ActionLog;
using LorsaNor;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// The message the action log panel pops up for a new entry of the project's log.
    /// </summary>
    public class ActionLogDialogTests
    {
        public ActionLogDialogTests()
        {
            // The configuration is read after pointing the current folder at the test binaries'
            // folder, and it is skipped when an earlier test has already set SystemConfig.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
        }

        private static bool DialogOpen()
        {
            // Used both to wait for the pop-up to close and to confirm that no pop-up appears.
            return Application.OpenForms.OfType<ActionLogDialog>().Any();
        }

        [Fact]
        public void LevelChosenInTheMessageDecidesWhichLaterEntriesPopUp()
        {
            Project Pr = ProjectManager.New(ProfileManager.New());
            using (Form Host = new Form())
            using (ActionLogPanel Panel = new ActionLogPanel())
            {
                Host.Controls.Add(Panel);
                Host.Show();
                Panel.SetCurrentProject(Pr);
                // The box is private to the panel, so it is fetched by its field name; its index
                // is saved for the finally block.
                ToolStripComboBox Threshold = UI.Field<ToolStripComboBox>(Panel, "toolStripComboBox1");
                int Previous = Threshold.SelectedIndex;
                try
                {
                    // Errors and worse pop up.
                    Threshold.SelectedIndex = 2;
                    // The answer sets the dialog's own threshold to index 3 and clicks OK; the
                    // panel's box must then show the same index.
                    ModalDialog<ActionLogDialog> Dialog = new ModalDialog<ActionLogDialog>(D =>
                    {
                        ToolStrip Strip = UI.Find<ToolStrip>(D, "toolStrip1");
                        ((ToolStripComboBox)Strip.Items["tscbThreshold"]).SelectedIndex = 3;
                        Strip.Items["tsbOK"].PerformClick();
                    });
                    Pr.AddToActionLog(ErrorLevel.Lv2_Error, "An error");
                    // Waits until the dialog has been shown and has closed again, which means the
                    // answer ran.
                    Assert.True(UI.WaitFor(() => Dialog.Shown && !DialogOpen()));
                    Dialog.Verify();
                    // The entry just added is last in the log, and answering the pop-up should
                    // have marked it acknowledged.
                    ActionLogItem First = Pr.ProjectActionLog.Log.Last();
                    Assert.True(First.Acknowledged);
                    Assert.Equal(3, Threshold.SelectedIndex);

                    // Only critical errors pop up now: another error is listed, not shown.
                    Pr.AddToActionLog(ErrorLevel.Lv2_Error, "Another error");
                    // With the threshold now at critical errors, a plain error must not open a
                    // dialog within the wait.
                    Assert.False(UI.WaitFor(DialogOpen, 2));
                }
                finally
                {
                    // Puts back the index read at the start, whether or not the assertions passed.
                    Threshold.SelectedIndex = Previous;
                }
            }
        }
    }
}
