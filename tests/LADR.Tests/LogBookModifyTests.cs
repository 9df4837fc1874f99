/*
 * Hosts the log book panel in a form over a project with 100 s of data for one mass. Each test
 * adds entries with given sample spans, selects some in the panel's table and runs a Modify menu
 * item. Each run registers a handler for the modal dialog the item opens; the handler sets that
 * dialog's numeric fields and saves. The test then reads back every entry's span as "start-end" in
 * log order, unselected entries included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LorsaNor.LogBook;
using Xunit;

namespace LADR.Tests
{
    /// <summary>
    /// The "Modify Selected Entries" menu of the log book: each dialog's answer as the log book
    /// panel applies it to the selected entries.
    /// </summary>
    public class LogBookModifyTests : IDisposable
    {
        private readonly Project WorkingProject;
        private readonly Form Host = new Form();
        /// <summary>
        /// The panel is docked inside Host, so disposing Host disposes the panel as well.
        /// </summary>
        private readonly LogBookPanel Panel = new LogBookPanel();

        public LogBookModifyTests()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (LADRlibSystem.SystemConfig == null)
                LADRlibSystem.ReadConfiguration();
            Profile P = ProfileManager.New();
            WorkingProject = ProjectManager.New(P);
            // One mass, a sweep every 0.5 s for 100 s.
            WorkingProject.ProjectData.LoadingData = true;
            // 200 sweeps 0.5 s apart, from 0.25 s to 99.75 s, cover 0 to 100 s, so every span the
            // tests use lies over data.
            for (int i = 0; i < 200; i++)
            {
                DataPoint Point = new DataPoint(0.25 + i * 0.5, 100);
                Point.DwellTime = 0.01;
                Point.SweepNumber = i + 1;
                Point.ProjectSweepNumber = i + 1;
                WorkingProject.ProjectData.Add(new Isotope(ElementSymbol.Ca, 43), Point);
            }
            WorkingProject.ProjectData.LoadingData = false;
            WorkingProject.ProjectData.NewDataLoaded();

            Host.Size = new System.Drawing.Size(1000, 700);
            Panel.Dock = DockStyle.Fill;
            Host.Controls.Add(Panel);
            Host.Show();
            Panel.InitControl(P, WorkingProject);
        }

        public void Dispose()
        {
            Host.Dispose();
        }

        private LogBookEntry AddEntry(double Start, double End)
        {
            LogBookEntry Entry = new LogBookEntry();
            // Names the entry from its start, so an entry starting at 10 is "S10"; the repeat test
            // uses this to see that copies keep the name.
            Entry.SampleName = "S" + Start.ToString();
            Entry.MasterLogBookEntryType = SampleType.Unknown;
            Entry.SampleSpan = new TimePeriod(Start, End);
            WorkingProject.LogBookLedger.Log.Add(Entry);
            return Entry;
        }

        private void Select(params LogBookEntry[] Entries)
        {
            // Refreshes the table first so entries added since the last refresh can be selected;
            // the assertion fails on any entry the table does not list.
            Panel.UpdateGUI();
            ObjectListView Table = UI.Find<ObjectListView>(Panel, "fastObjectListView1");
            Table.SelectedObjects = Entries.ToList();
            Assert.Equal(Entries.Length, Table.SelectedIndices.Count);
        }

        private static void Set(Form Dialog, string Name, decimal Value)
        {
            UI.Find<NumericUpDown>(Dialog, Name).Value = Value;
        }

        private void Run<T>(string MenuItem, Action<T> Act) where T : Form
        {
            // The handler is registered before the click because the dialog is modal and the click
            // does not return until it closes.
            ModalDialog<T> Dialog = new ModalDialog<T>(Act);
            UI.Field<ToolStripMenuItem>(Panel, MenuItem).PerformClick();
            Dialog.Verify();
        }

        private List<string> Spans()
        {
            return WorkingProject.LogBookLedger.Log.Select(e => e.SampleSpan.StartTime + "-" + e.SampleSpan.EndTime).ToList();
        }

        [Fact]
        public void TimeShiftMovesEverySelectedEntry()
        {
            LogBookEntry A = AddEntry(10, 20), B = AddEntry(30, 40);
            AddEntry(60, 70);
            Select(A, B);
            Run<ModifyTimeShiftForm>("timeShiftToolStripMenuItem", D =>
            {
                Set(D, "nudShift", -2.5m);
                UI.Item(D, "tsbSave").PerformClick();
            });
            // A shift of -2.5 s moves 10-20 to 7.5-17.5 and 30-40 to 27.5-37.5; the unselected
            // 60-70 stays where it was.
            Assert.Equal(new[] { "7.5-17.5", "27.5-37.5", "60-70" }, Spans());
        }

        [Fact]
        public void EditSetsTheEntrysSpan()
        {
            LogBookEntry A = AddEntry(10, 20);
            Select(A);
            Run<ModifyEditForm>("editToolStripMenuItem", D =>
            {
                Set(D, "nudStart", 11);
                Set(D, "nudEnd", 19.5m);
                UI.Item(D, "tsbSave").PerformClick();
            });
            Assert.Equal(new[] { "11-19.5" }, Spans());
        }

        [Fact]
        public void RepeatAddsCopiesAfterTheEntryWithTheGap()
        {
            LogBookEntry A = AddEntry(10, 20);
            Select(A);
            Run<ModifyRepeatForm>("repeatToolStripMenuItem", D =>
            {
                Set(D, "nudGap", 5);
                UI.Find<RadioButton>(D, "rbNumberOfTimes").Checked = true;
                Set(D, "nudRepeats", 2);
                UI.Item(D, "tsbSave").PerformClick();
            });
            // The 10 s entry is copied twice, each copy starting 5 s after the previous one ends:
            // 20+5 gives 25-35, then 35+5 gives 40-50.
            Assert.Equal(new[] { "10-20", "25-35", "40-50" }, Spans());
            Assert.All(WorkingProject.LogBookLedger.Log, e => Assert.Equal("S10", e.SampleName));
        }

        [Fact]
        public void TruncateIsRefusedWhereTheShortestEntryWouldVanish()
        {
            LogBookEntry A = AddEntry(10, 20), B = AddEntry(30, 35);
            Select(A, B);
            bool SaveAllowedAtSix = true;
            Run<ModifyTruncateExtendForm>("truncateExtendToolStripMenuItem", D =>
            {
                // Moving the start 6 s later would leave the 5 s entry ending before it starts.
                Set(D, "nudStart", 6);
                // Moving the start of 30-35 by 6 s would give 36 to 35, so Save is read while it
                // is disabled.
                SaveAllowedAtSix = UI.Item(D, "tsbSave").Enabled;
                Set(D, "nudEnd", 2);
                UI.Item(D, "tsbSave").PerformClick();
            });
            Assert.False(SaveAllowedAtSix);
            // Start +6 and end +2 turn 10-20 into 16-22 and 30-35 into 36-37, which Save accepts.
            Assert.Equal(new[] { "16-22", "36-37" }, Spans());
        }
    }
}
