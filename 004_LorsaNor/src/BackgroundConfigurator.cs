using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LADRlib;



namespace LorsaNor
{
    /// <summary>This class displaya an background object, with all required and optional parameters for the corresponding background integration type.<para>Handled here are all events that apply to all sorts of background integrations. Integration-type specific parameters are handled in child user controls.</para></summary>
    /// <seealso cref="LADRlib.Background.BackgroundObject"/>
    /// <seealso cref="LorsaNor.BackgroundConfiguratorCustomPanelConstant"/>
    public partial class BackgroundConfigurator : UserControl
    {

        /// <summary>Main reference to the project being displayed/modified. This is a reference only, control has no owenership.</summary>
        private LADRlib.Project WorkingProject;
        /// <summary>Background object being displayed/edited. This is a reference, control has ownership.</summary>
        private LADRlib.Background.BackgroundObject WorkingBackground;


        /// <summary>If this flag is true, we are currently updating the GUI to display a new integration. It is proabably unsafe to modify the working object until this flag is FALSE.</summary>
        private bool BindingToGUI;


        /// <summary>If a constant background integration is active, this object is created.</summary>
        private BackgroundConfiguratorCustomPanelConstant BGCustomPanelConstant;



        /// <summary>Event triggered when the underlying background object has been modified. Always a change in object model, the GUI will update all other modifications.</summary>
        [Category("LADRlib")]
        [Description("Triggered when the BG object is edited")]
        public event EventHandler BackgroundObjectEdited;
        /// <summary>Invoker for the BackgroundObjectEdited event.</summary>
        public void OnBackgroundObjectEdited() {
            // No subscribers leaves the event field null, and invoking it then would throw, so the
            // null check has to stay.
            if (BackgroundObjectEdited != null)
                BackgroundObjectEdited(this, EventArgs.Empty);
        }


        /// <summary>Create the BackgroundConfigurator class.</summary>
        public BackgroundConfigurator() {
            InitializeComponent();

            // The list is rebuilt from the enum names, replacing the designer's items, so the
            // combo text round-trips through CompType.ToString() when binding and Enum.Parse when
            // reading back.
            string[] BGTypes = Enum.GetNames(typeof(LADRlib.Background.BackgroundComputationType));
            comboBox1.Items.Clear();
            for (int Dex = 0; Dex <= BGTypes.GetUpperBound(0); Dex++)
                comboBox1.Items.Add(BGTypes[Dex]);
            
        }

        /// <summary>Rebinding the working project is required to refresh lists of options for background masses.</summary>
        /// <param name="inWorkingProject"></param>
        public void SetWorkingProject(LADRlib.Project inWorkingProject) {
            WorkingProject = inWorkingProject;
        }

        /// <summary>Bind this class to the display and update for a particular BG object.</summary>
        /// <param name="inWorkingBackground">The background object</param>
        public void SetWorkingBackground(LADRlib.Background.BackgroundObject inWorkingBackground) {
            // A null background only hides the three group boxes; WorkingBackground keeps whatever
            // object it held before.
            if (inWorkingBackground == null) {
                gbBackground.Visible = false;
                gbRules.Visible = false;
                gbSpecialOptions.Visible = false;
            } else {
                gbBackground.Visible = true;
                gbRules.Visible = true;
                gbSpecialOptions.Visible = true;
                WorkingBackground = inWorkingBackground;

                // The type-specific panel must exist before binding, so the RefreshCustomPanels
                // call inside BindingObjectToGUI reaches the current panel.
                UpdateThisGUIForBackgroundType();
                BindingObjectToGUI();
            }
        }

        /// <summary>Update the display following an external change</summary>
        public void UpdateControl() {
            // Requires a background to have been set, because BindingObjectToGUI reads
            // WorkingBackground without a null check.
            BindingObjectToGUI();
            Invalidate();
        }

        /// <summary>Update the display to match the current background object</summary>
        private void BindingObjectToGUI() {
            // Setting textBox1 and comboBox1 below fires GUIControlChanged; while this flag is
            // true, BindingGUIToObject returns at once instead of writing half-bound values back
            // and raising edit events.
            BindingToGUI = true;

            this.textBox1.Text = WorkingBackground.UniqueName;
            comboBox1.Text = WorkingBackground.CompType.ToString();
            // The dialog is preloaded so it opens on the current colour, and so BindingGUIToObject
            // writes this same colour back when the name or type is edited.
            colorDialog1.Color = WorkingBackground.DisplayColour.ToNativeObject();
            panColourDisplay.BackColor = WorkingBackground.DisplayColour.ToNativeObject();

            // Sorts the background's own list in place, not a display copy.
            WorkingBackground.IntegrationPeriods.Sort();
            BGConfig_TimePeriods.SetObjects(WorkingBackground.IntegrationPeriods);

            RefreshCustomPanels();

            // The summary boxes are rebuilt from scratch on every bind.
            RuleSetSummaryPanel.Controls.Clear();
            TextBox MassText = new TextBox();
            MassText.Location = new Point(0, 0);
            MassText.Width = RuleSetSummaryPanel.Width;
            // The two boxes split the panel height with a 6 px gap; with the designer's 165 px
            // panel the mass box spans 0 to 79 and the period box starts at 85 and is 79 high.
            MassText.Height = RuleSetSummaryPanel.Height / 2 - 3;
            MassText.Text = WorkingBackground.Mass.ToPrettyString();
            RuleSetSummaryPanel.Controls.Add(MassText);

            TextBox GlobalTPText = new TextBox();
            GlobalTPText.Multiline = true;
            GlobalTPText.Location = new Point(0,RuleSetSummaryPanel.Height / 2 + 3);
            GlobalTPText.Width = RuleSetSummaryPanel.Width;
            GlobalTPText.Height = RuleSetSummaryPanel.Height / 2 - 3;
            // One line per applicable period; an empty set leaves the box blank.
            foreach (LADRlib.MathLib.TimePeriod TP in WorkingBackground.TimeValidity.ApplicableTimePeriods)
                GlobalTPText.Text = GlobalTPText.Text + TP.ToString() + Environment.NewLine;
            RuleSetSummaryPanel.Controls.Add(GlobalTPText);

            BindingToGUI = false;
        }

        /// <summary>Refresh the integration-type specific panel from the background object.</summary>
        private void RefreshCustomPanels() {
            // Only Constant has a panel to refresh; any other type leaves the special options as
            // they are.
            switch (WorkingBackground.CompType) {
                case LADRlib.Background.BackgroundComputationType.Constant:
                    if (BGCustomPanelConstant != null)
                        BGCustomPanelConstant.Update(WorkingBackground);
                    break;
                case LADRlib.Background.BackgroundComputationType.Linear:
                    break;
            }
        }

        /// <summary>Updates this class to handle the current background computation type:<list type="bullet"><item>Constant creates a BackgroundConfiguratorCustomPanelConstant</item><item>Averaging shows that there are no special options.</item></list></summary>
        private void UpdateThisGUIForBackgroundType() {
            switch (WorkingBackground.CompType) {
                case LADRlib.Background.BackgroundComputationType.Constant:
                    gbSpecialOptions.Controls.Clear();
                    // A new panel is built on every switch to Constant, and the Clear above takes
                    // the previous one out of the group box. Its edits are forwarded as this
                    // control's own event.
                    BGCustomPanelConstant = new BackgroundConfiguratorCustomPanelConstant(WorkingProject);
                    BGCustomPanelConstant.BackgroundObjectEdited += BGCustomPanel_BackgroundObjectEdited;
                    BGCustomPanelConstant.Update(WorkingBackground);
                    gbSpecialOptions.Controls.Add(BGCustomPanelConstant);
                    gbSpecialOptions.Height = 300;
                    BGCustomPanelConstant.Dock = DockStyle.Fill;
                    break;
                case LADRlib.Background.BackgroundComputationType.Linear:
                    gbSpecialOptions.Controls.Clear();
                    // Clear also removed label4, so it is added back.
                    gbSpecialOptions.Controls.Add(label4);
                    gbSpecialOptions.Height = 56;
                    break;
            }

            // Keeps gbRules 12 px below the special options: for Averaging, 289 + 56 + 12 = 357;
            // for Constant, 289 + 300 + 12 = 601.
            gbRules.Location = new Point(gbRules.Location.X, gbSpecialOptions.Bottom + 12);
        }
        
        private void BGCustomPanel_BackgroundObjectEdited(object sender, EventArgs e) {
            OnBackgroundObjectEdited();
        }

        /// <summary>Copies all display GUI input to the background object, and changes display options on changes in analysis method.</summary>
        private void BindingGUIToObject() {
            if (WorkingBackground == null)
                return;
            if (BindingToGUI == true)
                return;

            // comboBox1.Text must be an enum name; Enum.Parse throws on any other text, including
            // an empty one.
            LADRlib.Background.BackgroundComputationType CT = (LADRlib.Background.BackgroundComputationType)Enum.Parse(typeof(LADRlib.Background.BackgroundComputationType), comboBox1.Text);
            // The special panel is rebuilt only on a real type change, so typing in the name box
            // does not recreate it.
            if (WorkingBackground.CompType != CT) {
                WorkingBackground.CompType = CT;
                UpdateThisGUIForBackgroundType();
            }
            WorkingBackground.UniqueName = textBox1.Text;
            // The colour is read from the dialog, not from panColourDisplay.
            WorkingBackground.DisplayColour.Update(colorDialog1.Color);

            // Raised on every call that passes the guards, even when nothing changed, for example
            // on each keystroke in the name.
            OnBackgroundObjectEdited();
        }

        /// <summary>Simply talks in to BindingGUIToObject to use as a generic event handler for most controls.</summary>
        private void GUIControlChanged(object sender, EventArgs e) {
            BindingGUIToObject();
        }

        /// <summary>Opens a color dialog to change the colour of this background object.</summary>
        private void btnChangeColour_Click(object sender, EventArgs e) {
            // Cancel leaves both the swatch and the object untouched.
            if (colorDialog1.ShowDialog() == DialogResult.OK) { 
                panColourDisplay.BackColor = colorDialog1.Color;
                BindingGUIToObject();
            }
        }

        /// <summary>User has changed a period in the global set.</summary>
        private void TimeperiodList_CellEditFinishing(object sender, BrightIdeasSoftware.CellEditEventArgs e) {
            // No re-sort happens here; periods stay in edited order until the next bind.
            BindingGUIToObject();
        }

        /// <summary>User wants to remove a global tp. Only enabled for one selection, remove that entry from the list.</summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
            // The designer sets MultiSelect to false, so this only skips the case where nothing is
            // selected.
            if (BGConfig_TimePeriods.SelectedIndices.Count == 1) {
                WorkingBackground.IntegrationPeriods.Remove((LADRlib.MathLib.TimePeriod)BGConfig_TimePeriods.SelectedObject);
                BindingGUIToObject();
            }
        }
    }
}
