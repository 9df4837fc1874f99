using LADRlib;
using LADRlib.Chem;
using LADRlib.Misc;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNor.SettingsAndOptions
{
    public partial class IsotopeColourStrip : FlowLayoutPanel
    {
        public int MassNumber = 0;
        private GlobalTarget EditingTarget;
        private Profile WorkingProfile;
        private Project WorkingProject;

        /// <summary>
        /// Must run before CreateControls or any handler, since GetEditingTarget reads all three
        /// fields stored here.
        /// </summary>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject, GlobalTarget _EditingTarget, int _MassNumber)
        {
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            EditingTarget = _EditingTarget;
            MassNumber = _MassNumber;
        }

        /// <summary>
        /// Every edit in this strip is made through the object returned here, so the target picks
        /// which level's colours change. Any other enum value throws.
        /// </summary>
        public LADRlib.Plotting.MassColouration GetEditingTarget()
        {
            switch (EditingTarget)
            {
                case GlobalTarget.Program: return LADRlibSystem.SystemConfig.DefaultMassColouration;
                case GlobalTarget.Profile: return WorkingProfile.MassPlottingParams;
                case GlobalTarget.Project: return WorkingProject.MassPlottingParams;
                default: throw new Exception("Unsupported editing target.");
            }
        }

        public IsotopeColourStrip()
        {
            InitializeComponent();

            //  menu
            toolStripMenuItem1.Click += ToolStripMenuItem1_Click;
            toolStripMenuItem2.Click += ToolStripMenuItem2_Click;
        }
        
        /// <summary>
        /// Rebuilds every swatch from scratch and is called again after each edit. Swatch height
        /// follows the strip: a height of 101 with no padding gives h = 97 and buttons 194 by 97.
        /// </summary>
        public void CreateControls()
        {
            // Layout is held until all children are added so the panel does not reflow once per
            // swatch.
            this.SuspendLayout();

            Controls.Clear();
            int i = 0;
            int m = 2;
            int h = Height - Padding.Vertical - (m * 2);
            List<Isotope> masses = GetEditingTarget().GetDefinedMasses(MassNumber);
            foreach (var mass in masses)
            {
                // At project level only isotopes present in the project data get a swatch. The
                // other levels show every defined isotope.
                if (EditingTarget == GlobalTarget.Project && WorkingProject.ProjectData.IsMassDefined(mass))
                {
                    MassColourButton btn = new MassColourButton();
                    btn.Size = new Size(h * 2, h);
                    btn.MinimumSize = btn.Size;
                    btn.Padding = new Padding(m);
                    btn.Text = mass.ToString();
                    btn.Font = Font;
                    // The click and menu handlers read the isotope back from Tag.
                    btn.Tag = mass;
                    btn.Click += NewButton_Click;
                    btn.DisplayColour = GetEditingTarget().GetPlotProperties(mass).DisplayColour.ToNativeObject();
                    // One menu is shared by all swatches. Its handlers find the clicked swatch
                    // through SourceControl.
                    btn.ContextMenuStrip = contextMenuStrip1;

                    Controls.Add(btn);
                    // Swatches keep the order of the defined list, with Add placed after them.
                    Controls.SetChildIndex(btn, i);
                    i = i + 1;
                }
                else if (EditingTarget != GlobalTarget.Project)
                {
                    MassColourButton btn = new MassColourButton();
                    btn.Size = new Size(h * 2, h);
                    btn.MinimumSize = btn.Size;
                    btn.Padding = new Padding(m);
                    btn.Text = mass.ToString();
                    btn.Font = Font;
                    btn.Tag = mass;
                    btn.Click += NewButton_Click;
                    btn.DisplayColour = GetEditingTarget().GetPlotProperties(mass).DisplayColour.ToNativeObject();
                    btn.ContextMenuStrip = contextMenuStrip1;

                    Controls.Add(btn);
                    Controls.SetChildIndex(btn, i);
                    i = i + 1;
                }
            }
            // There is no Add button at project level, so new isotopes come only from system or
            // user settings.
            if (EditingTarget != GlobalTarget.Project)
            {
                Button add = new Button();
                add.Size = new Size(h * 2, h);
                add.Padding = new Padding(0);
                add.Text = "Add";
                add.Font = Font;
                add.FlatStyle = FlatStyle.Flat;
                add.Click += NewMassButton_Click;

                Controls.Add(add);
                Controls.SetChildIndex(add, i);
                i = i + 1;
            }

            this.ResumeLayout();
        }

        private void NewMassButton_Click(object sender, EventArgs e)
        {
            using (ColourPickerAdder form = new ColourPickerAdder())
            {
                form.InitAdder(MassNumber);
                form.StartPosition = FormStartPosition.Manual;
                // Centres the dialog on the cursor. Only the left and top edges are clamped to
                // zero.
                form.Location = new Point(Control.MousePosition.X - form.Width / 2, Control.MousePosition.Y - form.Height / 2);
                if (form.Location.X < 0) { form.Location = new Point(0, form.Location.Y); }
                if (form.Location.Y < 0) { form.Location = new Point(form.Location.X, 0); }
                form.ShowDialog(FindForm());
                // Nothing changes unless the dialog was confirmed.
                if (form.AddOK)
                {
                    Isotope add = new Isotope(MassNumber);
                    //  if we have an element string, use it or a custom symbol name
                    if (!string.IsNullOrEmpty(form.NewElement) && !string.IsNullOrWhiteSpace(form.NewElement))
                    {
                        ElementSymbol s = PeriodicTable.GetSymbolFromString(form.NewElement);
                        // Text that is not a known element is kept as a custom symbol name.
                        if (s == ElementSymbol.Empty) { add.CustomSymbolName = form.NewElement; }
                        else { add.Symbol = s; }
                    }
                    GetEditingTarget().GetPlotProperties(add).DisplayColour = new Colour(form.DisplayColor);
                    CreateControls();
                }
            }
        }

        private void NewButton_Click(object sender, EventArgs e)
        {
            Isotope mass = (sender as MassColourButton).Tag as Isotope;
            Color c = GetEditingTarget().GetPlotProperties(mass).DisplayColour.ToNativeObject();
            using (ColourPickerAdder form = new ColourPickerAdder())
            {
                form.InitPicker(c, mass.ToString());
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(Control.MousePosition.X - form.Width / 2, Control.MousePosition.Y - form.Height / 2);
                if (form.Location.X < 0) { form.Location = new Point(0, form.Location.Y); }
                if (form.Location.Y < 0) { form.Location = new Point(form.Location.X, 0); }
                form.ShowDialog(FindForm());
                // Nothing is written or rebuilt when the picker returns the original colour.
                if (form.DisplayColor != c)
                {
                    GetEditingTarget().GetPlotProperties(mass).DisplayColour = new Colour(form.DisplayColor);
                    CreateControls();
                }
            }
        }

        private void ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Isotope mass = (((sender as ToolStripMenuItem).GetCurrentParent() as
                ContextMenuStrip).SourceControl as MassColourButton).Tag as Isotope;
            // The last isotope defined for a mass number is never removed.
            if (GetEditingTarget().GetDefinedMasses(mass.A).Count <= 1) { return; }
            GetEditingTarget().RemovePlotProperties(mass);
            CreateControls();
        }

        private void ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            Isotope mass = (((sender as ToolStripMenuItem).GetCurrentParent() as
                ContextMenuStrip).SourceControl as MassColourButton).Tag as Isotope;
            GetEditingTarget().GetPlotProperties(mass).DisplayColour = new Colour(true);
            CreateControls();
        }

        private void IsotopeColourStrip_SizeChanged(object sender, EventArgs e)
        {
        }
    }
}
