/*
 * Builds a read-only table of the project's data. The constructor sets the getter for the time
 * column, InitForm adds one column per mass, and UpdateGUI fills the rows from
 * ProjectData.Collapse over the whole range from MinimumTimepoint to MaximumTimepoint. Both
 * InitForm and UpdateGUI return early while appearance is being restored, so the mass columns
 * appear only once InitForm has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Data;
using LorsaNor.Helpers;

namespace LorsaNor
{
    /// <summary>
    /// The project's data as a table: a row per sweep with its time and the counts of every mass.
    /// </summary>
    public partial class DataTableForm : LorsaNorForm
    {
        public DataTableForm(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();

            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.None);

            olvColTime.AspectGetter = delegate (object Row)
            {
                // The time shown is that of the row's first non-null point, with three decimals:
                // 12.3456 shows as "12.346". A row whose points are all null shows an empty cell.
                DataPoint First = ((FlatDataRow)Row).DataPoints.FirstOrDefault(d => d != null);
                return First == null ? "" : First.TimePoint.ToString("F3");
            };
        }

        /// <summary>
        /// A column per mass of the project, in the order of the data.
        /// </summary>
        public override void InitForm()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return;

            List<Isotope> Masses = FormProject.ProjectData.Masses.Select(m => m.Element).ToList();
            for (int i = 0; i < Masses.Count; i++)
            {
                // Copied on each pass so every getter keeps its own column number instead of
                // sharing the loop variable i.
                int Index = i;
                OLVColumn MassColumn = new OLVColumn() { Text = Masses[i].ToString(), IsEditable = false, Width = 90, TextAlign = System.Windows.Forms.HorizontalAlignment.Right };
                MassColumn.AspectGetter = delegate (object Row) { return ((FlatDataRow)Row).AspectGetCounts(Index); };
                olvDataTable.AllColumns.Add(MassColumn);
            }
            // The new columns were added only to AllColumns, and this shows them in the list.
            olvDataTable.RebuildColumns();
        }

        public override void UpdateGUI()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
                return;

            olvDataTable.SetObjects(FormProject.ProjectData.Collapse(FormProject.ProjectData.MinimumTimepoint, FormProject.ProjectData.MaximumTimepoint));
        }

        private void ClickButtonClose(object sender, EventArgs e)
        {
            Close();
        }
    }
}
