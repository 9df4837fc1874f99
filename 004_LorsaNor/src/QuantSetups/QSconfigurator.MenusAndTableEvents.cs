namespace LorsaNor.QuantSetups
{
    partial class QSconfigurator
    {
        private void toolStripMenuItem13_Click(object sender, System.EventArgs e)
        {
            // Exactly one row must be selected. It is the source copied onto every ratio in the
            // working setup, not just the visible selection.
            if (olvRatioTable_DownHole.SelectedIndices.Count != 1)
                return;

            LADRlib.Analysis.QuantifiedRatio currentRatio = olvRatioTable_DownHole.SelectedObject as LADRlib.Analysis.QuantifiedRatio;

            bool theyWereEdited = false;
            foreach (LADRlib.Analysis.QuantifiedRatio uMap in WorkingQS.RatiosToQuantify.Ratios)
            {
                // The source itself is skipped. The edit flag is raised only when at least one
                // other ratio received the copy.
                if (!uMap.Equals(currentRatio))
                {
                    uMap.CopyFrom(currentRatio, false, false, true);
                    theyWereEdited = true;
                }
            }
            if (theyWereEdited)
                OnWasEdited();
        }

        private void toolStripMenuItem14_Click(object sender, System.EventArgs e)
        {
            // At least two rows are needed. The first selected row is the source, and only the
            // other selected rows receive the copy.
            if (olvRatioTable_DownHole.SelectedObjects.Count <= 1)
                return;
            LADRlib.Analysis.QuantifiedRatio currentRatio = (LADRlib.Analysis.QuantifiedRatio)olvRatioTable_DownHole.SelectedObjects[0];

            bool theyWereEdited = false;
            foreach (LADRlib.Analysis.QuantifiedRatio uMap in olvRatioTable_DownHole.SelectedObjects)
            {
                if (!uMap.Equals(currentRatio))
                {
                    uMap.CopyFrom(currentRatio, false, false, true);
                    theyWereEdited = true;
                }
            }
            if (theyWereEdited)
                OnWasEdited();
        }

        private void olvUPb_Standards_FormatRow(object sender, BrightIdeasSoftware.FormatRowEventArgs e)
        {
            LADRlib.Analysis.RadiogenicDating.RadiogenicRatio thisStd = e.Model as LADRlib.Analysis.RadiogenicDating.RadiogenicRatio;
            // Unavailable standards are shown in pink italics whatever their enabled state.
            // Available ones are shown normal when enabled and greyed italic when disabled.
            if (!thisStd.Available)
            {
                e.Item.ForeColor = System.Drawing.Color.Pink;
                e.Item.Font = new System.Drawing.Font(olvUPb_Standards.Font, System.Drawing.FontStyle.Italic);
                return;
            }
            else
            {
                if (thisStd.Enabled == true)
                {
                    e.Item.ForeColor = olvUPb_Standards.ForeColor;
                    e.Item.Font = olvUPb_Standards.Font;
                }
                else
                {
                    e.Item.ForeColor = System.Drawing.SystemColors.ControlDark;
                    e.Item.Font = new System.Drawing.Font(olvUPb_Standards.Font, System.Drawing.FontStyle.Italic);
                }
            }
        }

        private void olvUPb_Standards_SubItemChecking(object sender, BrightIdeasSoftware.SubItemCheckingEventArgs e)
        {
            return;
        }

        private void olvQSTable_SecStds_FormatRow(object sender, BrightIdeasSoftware.FormatRowEventArgs e)
        {
            // Without a working setup, or for a row that is not a quantification unit, the row
            // keeps its default format.
            if (WorkingQS == null)
                return;
            LADRlib.Analysis.QuantSetupUnit qsUnit = e.Model as LADRlib.Analysis.QuantSetupUnit;
            if (qsUnit == null)
                return;

            // Masses that will not be quantified for the current profile and project are greyed
            // and italicised.
            if (!WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, qsUnit.Mass))
            {
                e.Item.ForeColor = System.Drawing.SystemColors.ControlDark;
                // The italic font is built from the row's current font, so size and family are
                // kept.
                e.Item.Font = new System.Drawing.Font(e.Item.Font, System.Drawing.FontStyle.Italic);
            }
        }

        private void OlvQSTable_SecStds_FormatCell(object sender, BrightIdeasSoftware.FormatCellEventArgs e)
        {
            // The mass column never gets the mask decoration. Only the other cells of a
            // non-quantified mass have their check boxes masked out.
            if (e.Column == olvCol_SecStds_Mass)
                return;

            if (WorkingQS == null)
                return;
            LADRlib.Analysis.QuantSetupUnit qsUnit = e.Model as LADRlib.Analysis.QuantSetupUnit;
            if (qsUnit == null)
                return;

            if (!WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, qsUnit.Mass))
            {
                e.SubItem.Decoration = new CellDecorations.MaskOutCheckboxCellDecoration();
            }
        }

        private void olvQSTable_ElStoich_FormatRow(object sender, BrightIdeasSoftware.FormatRowEventArgs e)
        {
            if (WorkingQS == null)
                return;
            LADRlib.Analysis.QuantSetupUnit qsUnit = e.Model as LADRlib.Analysis.QuantSetupUnit;
            if (qsUnit == null)
                return;

            if (!WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, qsUnit.Mass))
            {
                e.Item.ForeColor = System.Drawing.SystemColors.ControlDark;
                e.Item.Font = new System.Drawing.Font(e.Item.Font, System.Drawing.FontStyle.Italic);
            }
        }

        private void olvDownHole_FormatRow(object sender, BrightIdeasSoftware.FormatRowEventArgs e)
        {
            if (WorkingQS == null)
                return;
            LADRlib.Analysis.QuantSetupUnit qsUnit = e.Model as LADRlib.Analysis.QuantSetupUnit;
            if (qsUnit == null)
                return;

            if (!WorkingQS.WillMassBeQuantified(WorkingProfile, WorkingProject, qsUnit.Mass))
            {
                e.Item.ForeColor = System.Drawing.SystemColors.ControlDark;
                e.Item.Font = new System.Drawing.Font(e.Item.Font, System.Drawing.FontStyle.Italic);
            }
        }

        private void oxidesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //First clear
            foreach (LADRlib.Analysis.QuantSetupUnit qsUnit in WorkingQS.QuantSetups)
            {
                // An empty selection means the command applies to every unit in the setup.
                // Otherwise it applies only to the selected rows. The same rule holds in the other
                // stoichiometry commands.
                if (olvQSTable_ElStoich.SelectedObjects.Count <= 0 || olvQSTable_ElStoich.SelectedObjects.Contains(qsUnit))
                {
                    qsUnit.StoichiometryCompound = null;
                    qsUnit.StoichiometryRatio = 0.0;
                }
            }

            //Now set composition
            foreach (LADRlib.Analysis.QuantSetupUnit qsUnit in WorkingQS.QuantSetups)
            {
                if (olvQSTable_ElStoich.SelectedObjects.Count <= 0 || olvQSTable_ElStoich.SelectedObjects.Contains(qsUnit))
                {
                    if (!qsUnit.WillBeQuantified(WorkingProject.StandardReferenceMaterials))
                        continue;
                    LADRlib.Chem.ElementSymbol element = qsUnit.Mass.Symbol;
                    // Units with no element symbol cannot take a compound and are left cleared.
                    if (element == LADRlib.Chem.ElementSymbol.Empty) continue;
                    // This skips elements that already appear inside an assigned compound. That
                    // set grows while this loop runs, which is why every stoichiometry was cleared
                    // in a separate pass first. Otherwise compounds from an earlier choice would
                    // still exclude elements here.
                    if (WorkingQS.GetAllStoichCompoundElements().Contains(qsUnit.Mass.Symbol)) continue;
                    LADRlib.Chem.ElementData eData = LADRlib.Chem.PeriodicTable.GetElementDataBySymbol(element);
                    if (eData.DefaultValence > 0)
                    {
                        qsUnit.StoichiometryCompound = LADRlib.Chem.QuantStoichCompounds.DefaultOxide();
                        // The ratio is 2 divided by the element's default valence. Valence 2 gives
                        // 1.0, valence 3 gives 0.667 and valence 4 gives 0.5. Elements with no
                        // positive default valence stay cleared, with a null compound and a ratio
                        // of 0.
                        qsUnit.StoichiometryRatio = 2.0 / eData.DefaultValence;
                    }
                }
            }
            // This is called after all units are assigned, so the effective names reflect the
            // final set of compounds.
            WorkingQS.SetStoichFormulaEffectiveNames();
            OnWasEdited();

        }

        private void sulfidesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The default list is fetched once and then searched for each unit.
            System.Collections.Generic.List<System.Tuple<LADRlib.Chem.ElementSymbol, double>> listDef = LADRlib.Chem.QuantStoichCompounds.GetDefaultMonoSulfideStoich();

            //First clear 
            foreach (LADRlib.Analysis.QuantSetupUnit qsUnit in WorkingQS.QuantSetups)
            {
                if(olvQSTable_ElStoich.SelectedObjects.Count <= 0 || olvQSTable_ElStoich.SelectedObjects.Contains(qsUnit))
                {
                    qsUnit.StoichiometryCompound = null;
                    qsUnit.StoichiometryRatio = 0.0;
                }
            }
            //Now set composition
            foreach (LADRlib.Analysis.QuantSetupUnit qsUnit in WorkingQS.QuantSetups)
            {
                if (olvQSTable_ElStoich.SelectedObjects.Count <= 0 || olvQSTable_ElStoich.SelectedObjects.Contains(qsUnit))
                {
                    if (!qsUnit.WillBeQuantified(WorkingProject.StandardReferenceMaterials))
                        continue;
                    LADRlib.Chem.ElementSymbol element = qsUnit.Mass.Symbol;
                    if (element == LADRlib.Chem.ElementSymbol.Empty) continue;
                    if (WorkingQS.GetAllStoichCompoundElements().Contains(qsUnit.Mass.Symbol)) continue;
                    foreach (System.Tuple<LADRlib.Chem.ElementSymbol, double> strSTCH in listDef)
                    {
                        // The first matching entry in the default list wins. Elements not in the
                        // list keep the cleared state: a null compound and a ratio of 0.
                        if (strSTCH.Item1 == element)
                        {
                            qsUnit.StoichiometryCompound = LADRlib.Chem.QuantStoichCompounds.DefaultSulfide();
                            qsUnit.StoichiometryRatio = strSTCH.Item2;
                            break;
                        }
                    }
                }
            }
            WorkingQS.SetStoichFormulaEffectiveNames();
            OnWasEdited();
        }

        private void bisulfidesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            System.Collections.Generic.List<System.Tuple<LADRlib.Chem.ElementSymbol, double>> listDef = LADRlib.Chem.QuantStoichCompounds.GetDefaultBiSulfideStoich();

            //First clear 
            foreach (LADRlib.Analysis.QuantSetupUnit qsUnit in WorkingQS.QuantSetups)
            {
                if (olvQSTable_ElStoich.SelectedObjects.Count <= 0 || olvQSTable_ElStoich.SelectedObjects.Contains(qsUnit))
                {
                    qsUnit.StoichiometryCompound = null;
                    qsUnit.StoichiometryRatio = 0.0;
                }
            }
            //Now set composition
            foreach (LADRlib.Analysis.QuantSetupUnit qsUnit in WorkingQS.QuantSetups)
            {
                if (olvQSTable_ElStoich.SelectedObjects.Count <= 0 || olvQSTable_ElStoich.SelectedObjects.Contains(qsUnit))
                {
                    if (!qsUnit.WillBeQuantified(WorkingProject.StandardReferenceMaterials))
                        continue;
                    LADRlib.Chem.ElementSymbol element = qsUnit.Mass.Symbol;
                    if (element == LADRlib.Chem.ElementSymbol.Empty) continue;
                    if (WorkingQS.GetAllStoichCompoundElements().Contains(qsUnit.Mass.Symbol)) continue;
                    foreach (System.Tuple<LADRlib.Chem.ElementSymbol, double> strSTCH in listDef)
                    {
                        if (strSTCH.Item1 == element)
                        {
                            qsUnit.StoichiometryCompound = LADRlib.Chem.QuantStoichCompounds.DefaultSulfide();
                            qsUnit.StoichiometryRatio = strSTCH.Item2;
                            break;
                        }
                    }
                }
            }
            WorkingQS.SetStoichFormulaEffectiveNames();
            OnWasEdited();
        }

        private void carbonatesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //First clear
            foreach (LADRlib.Analysis.QuantSetupUnit qsUnit in WorkingQS.QuantSetups)
            {
                if (olvQSTable_ElStoich.SelectedObjects.Count <= 0 || olvQSTable_ElStoich.SelectedObjects.Contains(qsUnit))
                {
                    qsUnit.StoichiometryCompound = null;
                    qsUnit.StoichiometryRatio = 0.0;
                }
            }

            //Now set composition
            foreach (LADRlib.Analysis.QuantSetupUnit qsUnit in WorkingQS.QuantSetups)
            {
                if (olvQSTable_ElStoich.SelectedObjects.Count <= 0 || olvQSTable_ElStoich.SelectedObjects.Contains(qsUnit))
                {
                    if (!qsUnit.WillBeQuantified(WorkingProject.StandardReferenceMaterials))
                        continue;
                    LADRlib.Chem.ElementSymbol element = qsUnit.Mass.Symbol;
                    if (element == LADRlib.Chem.ElementSymbol.Empty) continue;
                    if (WorkingQS.GetAllStoichCompoundElements().Contains(qsUnit.Mass.Symbol)) continue;
                    LADRlib.Chem.ElementData eData = LADRlib.Chem.PeriodicTable.GetElementDataBySymbol(element);
                    if (eData.DefaultValence > 0)
                    {
                        qsUnit.StoichiometryCompound = LADRlib.Chem.QuantStoichCompounds.DefaultCarbonate();
                        // The ratio is 2 divided by the default valence, as for oxides. Valence 2
                        // gives 1.0 and valence 3 gives 0.667.
                        qsUnit.StoichiometryRatio = 2.0 / eData.DefaultValence;
                    }
                }
            }
            WorkingQS.SetStoichFormulaEffectiveNames();
            OnWasEdited();

        }

        private void orthosilicatesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //First clear
            foreach (LADRlib.Analysis.QuantSetupUnit qsUnit in WorkingQS.QuantSetups)
            {
                if (olvQSTable_ElStoich.SelectedObjects.Count <= 0 || olvQSTable_ElStoich.SelectedObjects.Contains(qsUnit))
                {
                    qsUnit.StoichiometryCompound = null;
                    qsUnit.StoichiometryRatio = 0.0;

                    // Here the clear and the assignment happen in one pass for each selected unit.
                    // Units that will not be quantified keep the cleared state.
                    if(qsUnit.WillBeQuantified(WorkingProject.StandardReferenceMaterials))
                    {
                        LADRlib.Chem.ElementSymbol element = qsUnit.Mass.Symbol;
                        if (element == LADRlib.Chem.ElementSymbol.Empty) continue;
                        if (WorkingQS.GetAllStoichCompoundElements().Contains(qsUnit.Mass.Symbol)) continue;
                        LADRlib.Chem.ElementData eData = LADRlib.Chem.PeriodicTable.GetElementDataBySymbol(element);
                        if (eData.DefaultValence > 0)
                        {
                            qsUnit.StoichiometryCompound = LADRlib.Chem.QuantStoichCompounds.DefaultOrthosilicate();
                            // The ratio is 4 divided by the default valence. Valence 2 gives 2.0
                            // and valence 4 gives 1.0.
                            qsUnit.StoichiometryRatio = 4.0 / eData.DefaultValence;
                        }               
                    }
                }
            }

            WorkingQS.SetStoichFormulaEffectiveNames();
            OnWasEdited();

        }

        private void clearToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //First clear
            foreach (LADRlib.Analysis.QuantSetupUnit qsUnit in WorkingQS.QuantSetups)
            {
                if (olvQSTable_ElStoich.SelectedObjects.Count <= 0 || olvQSTable_ElStoich.SelectedObjects.Contains(qsUnit))
                {
                    // Compound and ratio are reset together, so a cleared unit always has a null
                    // compound and a ratio of 0.
                    qsUnit.StoichiometryCompound = null;
                    qsUnit.StoichiometryRatio = 0.0;
                }
            }
            WorkingQS.SetStoichFormulaEffectiveNames();
            OnWasEdited();
        }

        private void cboCommonPb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Each common Pb control change refreshes the objects from the current control values.
            UpdateObjects();
        }

        private void cboCPbComposition_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            UpdateObjects();
        }

        private void tbCPbCustomAge_Validated(object sender, System.EventArgs e)
        {
            UpdateObjects();
        }

        private void olvCPbCustomComp_CellEditFinished(object sender, BrightIdeasSoftware.CellEditEventArgs e)
        {
            UpdateObjects();
        }

        public void UpdateCommonLeadObject()
        {
            //Make sure there's a valid common Pb setup
            switch (cboCPbModel.SelectedIndex)
            {
                // The case numbers follow the order of the items in the model combo box. Any other
                // index leaves the current correction model unchanged.
                case 0: WorkingQS.UPbDatingOptions.CommonLead.CorrectionModel = LADRlib.Processing.CommonLeadRemoval.CommonLeadRemovalModel.None; break;
                case 1: WorkingQS.UPbDatingOptions.CommonLead.CorrectionModel = LADRlib.Processing.CommonLeadRemoval.CommonLeadRemovalModel.v1_207206; break;
                case 2: WorkingQS.UPbDatingOptions.CommonLead.CorrectionModel = LADRlib.Processing.CommonLeadRemoval.CommonLeadRemovalModel.v1_208; break;
                case 3: WorkingQS.UPbDatingOptions.CommonLead.CorrectionModel = LADRlib.Processing.CommonLeadRemoval.CommonLeadRemovalModel.v1_204; break;
            }
            // The composition settings are only read when a correction model is active. With None,
            // the stored composition options stay as they were.
            if (WorkingQS.UPbDatingOptions.CommonLead.CorrectionModel != LADRlib.Processing.CommonLeadRemoval.CommonLeadRemovalModel.None)
            {
                switch (cboCPbComposition.SelectedIndex)
                {
                    case 0: WorkingQS.UPbDatingOptions.CommonLead.CommonLeadComposition = LADRlib.Processing.CommonLeadRemoval.CommonLeadCompositionModel.StaceyKramersRMAge; break;
                    case 1: WorkingQS.UPbDatingOptions.CommonLead.CommonLeadComposition = LADRlib.Processing.CommonLeadRemoval.CommonLeadCompositionModel.StaceyKramersCustomAge; break;
                    case 2: WorkingQS.UPbDatingOptions.CommonLead.CommonLeadComposition = LADRlib.Processing.CommonLeadRemoval.CommonLeadCompositionModel.Custom; break;
                }
                // Empty custom-age text leaves the stored age as it is.
                if (WorkingQS.UPbDatingOptions.CommonLead.CommonLeadComposition == LADRlib.Processing.CommonLeadRemoval.CommonLeadCompositionModel.StaceyKramersCustomAge
                    && !string.IsNullOrEmpty(tbCPbCustomAge.Text))
                {
                    LADRlib.MathLib.Value age = new LADRlib.MathLib.Value(tbCPbCustomAge.Text);
                    // The age is assigned only when it differs, so an unchanged entry leaves the
                    // stored value untouched.
                    if (WorkingQS.UPbDatingOptions.CommonLead.StaceyKramersCustomAge != age)
                        WorkingQS.UPbDatingOptions.CommonLead.StaceyKramersCustomAge = age;
                }
                if (WorkingQS.UPbDatingOptions.CommonLead.CommonLeadComposition == LADRlib.Processing.CommonLeadRemoval.CommonLeadCompositionModel.Custom)
                {
                    // An existing custom composition is kept. A new Pb isotope system is created
                    // only when none exists yet.
                    if (WorkingQS.UPbDatingOptions.CommonLead.CustomCommonLeadComposition == null)
                        WorkingQS.UPbDatingOptions.CommonLead.CustomCommonLeadComposition = new LADRlib.Chem.IsotopeSystem(LADRlib.Chem.ElementSymbol.Pb);
                }
            }
        }



        private void TextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter moves focus to the parent. The text box then loses focus, so its Validating
            // and Validated handlers run, as they would when tabbing away.
            if (e.KeyChar == '\r')
                (sender as System.Windows.Forms.TextBox).Parent.Focus();
        }

        private void olvUPb_Standards_CellEditFinished(object sender, BrightIdeasSoftware.CellEditEventArgs e)
        {
            OnWasEdited();
        }

        private void TcTraceQuant_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The layout is rebuilt for the newly selected tab before the controls are refilled.
            LayoutGUI();
            UpdateGUI();
        }

        private void textBox1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            LADRlib.MathLib.Value val = new LADRlib.MathLib.Value(textBox1.Text);
            // Zero and negative values are rejected. Cancelling keeps focus in the box until a
            // positive value is entered.
            if (val.Number <= 0.0)
                e.Cancel = true;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose and only when it was
            // created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
