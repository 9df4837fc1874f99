/*
 * Builds a table of calibration drift ratios and feeds the chart below it the rows of one quant
 * setup. InitControl must run before UpdateGUI, which reads the stored project and purpose.
 * UpdateGUI rebuilds the rows from the project's quant setups, calibrations and logbook, one row
 * per setup, SRM, isotope and laser condition. It also regenerates one column per mass ratio key
 * and hands the chart the rows of the setup kept in CurrentQS. If the project has no setups for
 * the purpose, or no calibrations, every child control is hidden and a centred warning label is
 * shown instead.
 */
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Calibration;
using LADRlib.Chem;
using LADRlib.LogBook;
using static LorsaNor.Helpers.ThrowAwayObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNor.Calibrations
{
    public partial class CalibrationDriftSubPanel : UserControl
    {
        /// <summary>
        /// Passed as the precision to GetValueAsString by every generated drift column.
        /// </summary>
        int DisplayPrecision = 2;
        Profile WorkingProfile;
        Project WorkingProject;
        Label WarningLabel;
        List<OLVColumn> DriftColumns = new List<OLVColumn>();
        /// <summary>
        /// Name of the quant setup whose rows the chart shows. It is set on selection and kept
        /// across UpdateGUI calls, so the chart shows the same setup after a rebuild.
        /// </summary>
        string CurrentQS = "";
        /// <summary>
        /// Shared by the table, through SetObjects, and by SetDriftForQS, which filters it for the
        /// chart.
        /// </summary>
        List<DriftRow> DriftRows = new List<DriftRow>();
        QuantificationPurpose QuantPurpose;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CalibrationDriftSubPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes the control.
        /// </summary>
        /// <param name="_WorkingProfile"></param>
        /// <param name="_WorkingProject"></param>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject, QuantificationPurpose _QuantPurpose)
        {
            //set objects
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            QuantPurpose = _QuantPurpose;

            // The chart gets the same profile and project objects as this panel.
            calibrationDriftChart1.InitControl(WorkingProfile, WorkingProject);
        }

        /// <summary>
        /// Updates the GUI.
        /// </summary>
        public void UpdateGUI()
        {
            // Cleared first so that CreateOrAddDriftRow cannot reuse a row, and its old values,
            // from an earlier rebuild.
            DriftRows.Clear();

            // A warning label from an earlier call is removed and disposed first, so no old label
            // is left behind to be shown again with the other controls.
            if (WarningLabel != null)
            {
                this.Controls.Remove(WarningLabel);
                WarningLabel.Dispose();
                WarningLabel = null;
            }

            //warning label for no quant ratios
            if (QuantPurpose == QuantificationPurpose.TraceElementAnalysis & !WorkingProject.QuantificationSetups.AnyQuantTraceElements())
            {
                // The purpose checks run before the calibration check, and only the first failing
                // one shows its label.
                foreach (Control thisControl in this.Controls)
                {
                    thisControl.Visible = false;
                }

                WarningLabel = new Label();
                WarningLabel.Text = "No trace element QSs in project.";
                WarningLabel.AutoSize = true;
                WarningLabel.Location = new System.Drawing.Point(0, 0);
                // The label stays hidden until it is added and moved to the centre.
                WarningLabel.Visible = false;

                this.Controls.Add(WarningLabel);
                // Centres the label from the panel and label sizes. With a 640x480 panel and a
                // 200x13 label, integer division gives (320-100, 240-6) = (220, 234).
                WarningLabel.Location = new System.Drawing.Point(this.Width / 2 - WarningLabel.Width / 2, this.Height / 2 - WarningLabel.Height / 2);
                WarningLabel.Visible = true;
                return;
            }
            else if (QuantPurpose == QuantificationPurpose.UPbDating & !WorkingProject.QuantificationSetups.AnyUPbDating())
            {
                foreach (Control thisControl in this.Controls)
                {
                    thisControl.Visible = false;
                }

                WarningLabel = new Label();
                WarningLabel.Text = "No UPb QSs in project.";
                WarningLabel.AutoSize = true;
                WarningLabel.Location = new System.Drawing.Point(0, 0);
                WarningLabel.Visible = false;

                this.Controls.Add(WarningLabel);
                WarningLabel.Location = new System.Drawing.Point(this.Width / 2 - WarningLabel.Width / 2, this.Height / 2 - WarningLabel.Height / 2);
                WarningLabel.Visible = true;
                return;
            }
            else if (QuantPurpose == QuantificationPurpose.QuantifiedRatios & !WorkingProject.QuantificationSetups.AnyQuantRatios())
            {
                foreach (Control thisControl in this.Controls)
                {
                    thisControl.Visible = false;
                }

                WarningLabel = new Label();
                WarningLabel.Text = "No quant ratio QSs in project.";
                WarningLabel.AutoSize = true;
                WarningLabel.Location = new System.Drawing.Point(0, 0);
                WarningLabel.Visible = false;

                this.Controls.Add(WarningLabel);
                WarningLabel.Location = new System.Drawing.Point(this.Width / 2 - WarningLabel.Width / 2, this.Height / 2 - WarningLabel.Height / 2);
                WarningLabel.Visible = true;
                return;
            }

            //if no calibrations, print warning message
            if (WorkingProject.Calibrations.CalibrationList == null || WorkingProject.Calibrations.CalibrationList.Count <= 0)
            {
                foreach (Control thisControl in this.Controls)
                {
                    thisControl.Visible = false;
                }

                WarningLabel = new Label();
                WarningLabel.Text = "Please create some calibrations before using this panel.";
                WarningLabel.AutoSize = true;
                WarningLabel.Location = new System.Drawing.Point(0, 0);
                WarningLabel.Visible = false;

                this.Controls.Add(WarningLabel);
                WarningLabel.Location = new System.Drawing.Point(this.Width / 2 - WarningLabel.Width / 2, this.Height / 2 - WarningLabel.Height / 2);
                WarningLabel.Visible = true;

                return;
            }

            // Restores controls that an earlier warning hid.
            foreach (Control thisControl in this.Controls)
            {
                thisControl.Visible = true;
            }

            // Union of the mass ratio keys of all setups, kept free of duplicates through
            // Contains. It becomes the dynamic column set.
            List<MassRatioResultKey> ColumnLabels = new List<MassRatioResultKey>();


            foreach (QuantSetup thisQS in WorkingProject.QuantificationSetups.QuantSetups)
            {
                List<MassRatioResultKey> ThisQSmasses = thisQS.GetMassRatioKeys(QuantPurpose);
                for (int j = 0; j < ThisQSmasses.Count; j++)
                {
                    if (!ColumnLabels.Contains(ThisQSmasses[j])) { ColumnLabels.Add(ThisQSmasses[j]); }
                }

                foreach (MassRatioResultKey MassKey in ThisQSmasses)
                {
                    foreach (string SRM in thisQS.GetCalibrationSRMs(MassKey))
                    {
                        // temporary list of laser conditions in this calibration set
                        ProjectLogBook LB = WorkingProject.LogBookLedger;
                        // Laser conditions are collected from calibration standards only.
                        List<SampleType> st = new List<SampleType>() { SampleType.CalibrationStandard };

                        LaserParamsMask lpm = thisQS.GetCalibrationsParamsMask(MassKey);
                        List<string> matrices = new List<string>() { SRM };

                        // Unique laser conditions logged for calibration standards whose matrix is
                        // this SRM, limited by the setup's parameter mask and the calibrations'
                        // working time spans.
                        List<LaserParams> LaserConditions = LB.GetUniqueLaserParams(st, lpm, matrices,WorkingProject.Calibrations.WorkingTimeSpans);

                        // Create or reuse a DriftRow for each laser condition of this SRM and IS
                        foreach (LaserParams lc in LaserConditions)
                        {

                            Isotope IsotopeToUse = null;
                            // For trace elements the row's isotope is the internal standard of the
                            // mass. For the other purposes it is Mass2 of the measured ratio.
                            if (QuantPurpose == QuantificationPurpose.TraceElementAnalysis) { IsotopeToUse = thisQS.GetInternalStandard(MassKey.Mass); }
                            else { IsotopeToUse = MassKey.MeasuredRatio.Mass2; }

                            // Rows are keyed on the four strings, so different mass keys of the
                            // same setup, SRM, isotope and laser condition share one row, each
                            // filling its own cell.
                            DriftRow thisRow = CreateOrAddDriftRow(thisQS.UniqueName, SRM, IsotopeToUse.ToString(), lc.ToString());

                            List<CalibrationObject> CalVars = WorkingProject.Calibrations.GetCalibrationsForRatio(thisQS, MassKey, lc, thisQS.GetCalibrationsParamsMask(MassKey));
                            // After sorting, the first and last calibrations give the two ends of
                            // the drift.
                            CalVars.Sort();

                            if (CalVars.Count > 0)
                            {
                                CalibrationObject FirstCurv = CalVars[0];
                                CalibrationObject LastCurv = CalVars[CalVars.Count - 1];
                                // The first curve is evaluated at the project's minimum timepoint,
                                // and the last curve at its maximum.
                                double startVal = WorkingProject.GetCalibrationValue_Curve(FirstCurv, WorkingProject.ProjectData.MinimumTimepoint);
                                double endVal = WorkingProject.GetCalibrationValue_Curve(LastCurv, WorkingProject.ProjectData.MaximumTimepoint);
                                // Example: startVal 2.0 and endVal 2.5 give 1.25. A startVal of
                                // zero gives infinity or NaN under double division, not an
                                // exception.
                                double DriftRatio = endVal / startVal;

                                // When no calibration matches, this cell is never set for the row.
                                thisRow.Set(MassKey, DriftRatio);
                            }
                        }
                    }
                }
            }

            DriftRows.Sort();

            //generate columns
            foreach (OLVColumn col in DriftColumns)
            {
                // Only the generated columns from the last rebuild are removed, and the designer's
                // fixed columns stay.
                olvDriftTable.AllColumns.Remove(col);
            }

            DriftColumns.Clear();

            ColumnLabels.Sort();
            foreach (MassRatioResultKey MasRK in ColumnLabels)
            {
                OLVColumn NewColumn = new OLVColumn();
                NewColumn.Width = 100;
                NewColumn.MinimumWidth = 4;
                NewColumn.IsEditable = false;
                NewColumn.Text = MasRK.ToString();
                NewColumn.Tag = MasRK;

                //control what is shown using the AspectGetter
                NewColumn.AspectGetter = delegate (object rowObject)
                {
                    DriftRow r = rowObject as DriftRow;
                    MassRatioResultKey MyMasRK = NewColumn.Tag as MassRatioResultKey;

                    return r.GetValueAsString(MyMasRK, DisplayPrecision);
                };

                DriftColumns.Add(NewColumn);
            }

            olvDriftTable.AllColumns.AddRange(DriftColumns);
            // RebuildColumns applies the AllColumns changes to the visible columns.
            olvDriftTable.RebuildColumns();
            // The true argument asks ObjectListView to keep the view state, such as selection,
            // across the new object list.
            olvDriftTable.SetObjects(DriftRows, true);

            // Re-applies the remembered setup so the chart matches the rebuilt rows.
            SetDriftForQS(CurrentQS);
        }

        /// <summary>
        /// Linear search on all four keys. It returns the existing row if one matches, otherwise it
        /// appends and returns a new one.
        /// </summary>
        public DriftRow CreateOrAddDriftRow(string QSname, string SRMname, string ISname, string LaserConditions)
        {
            //look through existing rows
            for (int i = 0; i < DriftRows.Count; i++)
            {
                // The non-short-circuit & still evaluates all four comparisons, and a row matches
                // only when every one is equal.
                if (DriftRows[i].QS == QSname & DriftRows[i].SRM == SRMname & DriftRows[i].IS == ISname & DriftRows[i].LaserConditions == LaserConditions)
                {
                    return DriftRows[i];
                }
            }

            //create a new row
            DriftRow dr = new DriftRow(QSname, SRMname, ISname, LaserConditions);
            DriftRows.Add(dr);
            return dr;
        }

        /// <summary>
        /// Colours a drift cell by its distance from 1: above 1 is bold red, above 0.5 is red,
        /// above 0.2 is orange. For example, 2.5 gives bold red, 0.4 gives red, 1.3 gives orange,
        /// and 1.1 gets no styling here.
        /// </summary>
        private void olvDriftTable_FormatCell(object sender, FormatCellEventArgs e)
        {
            DriftRow r = e.Model as DriftRow;
            MassRatioResultKey MyMasRK = e.Column.Tag as MassRatioResultKey;
            double d = r.GetValue(MyMasRK);

            // NaN resets the cell to the list's own colour and font.
            if (double.IsNaN(d))
            {
                e.SubItem.ForeColor = olvDriftTable.ForeColor;
                e.SubItem.Font = olvDriftTable.Font;
            }
            else if (Math.Abs(d - 1) > 1)
            {
                e.SubItem.ForeColor = System.Drawing.Color.Red;
                e.SubItem.Font = new Font(olvDriftTable.Font, FontStyle.Bold);
            }
            else if (Math.Abs(d - 1) > .5)
            {
                e.SubItem.ForeColor = System.Drawing.Color.Red;
                e.SubItem.Font = olvDriftTable.Font;
            }
            else if (Math.Abs(d - 1) > .2)
            {
                e.SubItem.ForeColor = System.Drawing.Color.Orange;
                e.SubItem.Font = olvDriftTable.Font;
            }
        }

        /// <summary>
        /// Processes a change in the list view selection.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void olvDriftTable_SelectionChanged(object sender, EventArgs e)
        {
            // With no selection the chart keeps the rows it last received.
            if (olvDriftTable.SelectedObject == null) { return; }

            DriftRow r = olvDriftTable.SelectedObject as DriftRow;
            // Stored so that UpdateGUI shows the same setup after a rebuild.
            CurrentQS = r.QS;
            SetDriftForQS(CurrentQS);
        }

        /// <summary>
        /// Passes the chart every row of the named setup, across all SRMs, isotopes and laser
        /// conditions. If no row matches, it passes an empty list.
        /// </summary>
        private void SetDriftForQS(string QSname)
        {
            List<DriftRow> QSdriftRows = new List<DriftRow>();
            if (DriftRows != null)
            {
                foreach (DriftRow d in DriftRows)
                {
                    if (d.QS == QSname)
                    {
                        QSdriftRows.Add(d);
                    }
                }
            }

            calibrationDriftChart1.SetDriftValues(QSdriftRows);
        }
    }
}
