using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.Misc;
using LADRlib.Util;
using OfficeOpenXml;

namespace LorsaNor
{
    /// <summary>
    /// A control for viewing all options for a given target (Program, Profile, or Project).
    /// Users cannot add new options!
    /// Options can be Protected (That's what the padlock means), Locked (to profile - this means the user can't even add options.), or Restricted (users cannot make changes to options, but can still revert to the defaults for this target).
    /// A list of options that have been assigned as over-ridable by the user (but NOT By a project...) are stored in a list:
    /// Program Options - Editable options are stored in the program settings file (among everything else)
    /// Profile Options - Editable options are stored in the profile file.
    /// Project Options - Editable options are NOT stored in the project file, since we don't know which profile it will be used with!
    /// Project programs use the special "ApplyDefaultsToProject" which means that editable Profile options are also editable by the Project (because we still don't know which profile will be used!
    /// </summary>
    public partial class OptionsPanel : UserControl
    {
        //-----------------------------------------------------------------------------------
        private ModularOptions CustomOptions;  //Custom options to override the default of editing PROGRAM, PROFILE, or PROJECT options: for instance, we might just want to edit options for a particular MODULE maybe like when we're editing automated program setup.
        private ModularOptions DefaultCustomOptions;  //The default for CustomOptions. Used by 'Reset to Defaults' button.
        public ModularOptions ProgramOptions;  //Only created if editing program options - stops changes being written immediately.
        private Project WorkingProject;
        private Profile WorkingProfile;
        private GlobalTarget EditingTarget;  //Program, Profile, or Project?
        public bool ReadOnly = false;
        private string CustomDefaultLabel = "";
        private bool IsFormSavingAndClosing;  //To avoid triggering a WasEdited() event when we're just saving and closing a form.
        public List<string> DefaultProfileOptionsEdited = new List<string>();  //If any options that have a behaviour = Profile_Default or LockableInProject have been edited, then the profile must be resaved so that project can read them.

        //-----------
        //PUBLIC ACCESSORS
        //-----------------

        private ModularOptions WorkingOptions  //Could be custom, program, profile, or project options.
        {
            get
            {
                // Custom options take precedence, so EditingTarget is never consulted after
                // InitControlToModularOptions. Otherwise the target must be Program, Profile or
                // Project, or the getter throws.
                if (CustomOptions != null) return CustomOptions;

                switch (EditingTarget)
                {
                    case GlobalTarget.Program:
                        return ProgramOptions;

                    case GlobalTarget.Profile:
                        return WorkingProfile.Options;

                    case GlobalTarget.Project:
                        return WorkingProject.Options;
                }

                throw new Exception("Editing target not supported.");
            }
        }

        /// <summary>
        /// Whether the options can only be viewed: the control is read-only, or the program, profile or project being edited is locked.
        /// </summary>
        public bool ViewOnly
        {
            get
            {
                if (ReadOnly == true) return true;

                switch (EditingTarget)
                {
                    case GlobalTarget.Program:
                        return LADRlibSystem.SystemConfig.Pass.Locked;

                    case GlobalTarget.Profile:
                        // With no profile or project loaded, the target is treated as editable.
                        if (WorkingProfile == null) return false;
                        return WorkingProfile.Pass.Locked;

                    case GlobalTarget.Project:
                        if (WorkingProject == null) return false;
                        return WorkingProject.Pass.Locked;

                    default:
                        return false;
                }            
            }
        }

        /// <summary>
        /// For project options only: whether project locked to profile (which disables editing of some options)
        /// </summary>
        public bool LockedToProfile
        {
            get
            {
                // Profile locking applies only to project options.
                if (EditingTarget == GlobalTarget.Program) return false;
                if (EditingTarget == GlobalTarget.Profile) return false;

                // The lock is read from the profile's "Profile.Management.LockProjects" option, so
                // without a profile the project is treated as not locked.
                if (WorkingProfile == null) return false;
                return WorkingProfile.Options.GetOption("Profile.Management.LockProjects").BooleanValue;
            }
        }

        //----------------------
        //GUI EVENTS
        //----------------------

        public event EventHandler WasEdited;  // this form's parent can subscribe to the event to see when an options in the grid have been changed

        public void OnWasEdited()
        {
            // With no subscriber the panel refreshes itself. Once a parent subscribes, the parent
            // is responsible for calling UpdateGUI.
            if (WasEdited != null) WasEdited(this, EventArgs.Empty);
            else UpdateGUI();
        }

        public void FormSavingAndClosing()
        {
            // The flag is set before the edit is ended. CellEditFinishing still commits the value
            // to the option, but UpdateObjects and CellEditFinished then skip OnWasEdited. Nothing
            // here clears the flag, so the panel stops refreshing and stops raising WasEdited from
            // this point on.
            IsFormSavingAndClosing = true;
            UpdateObjects();
            olvOptionsTable.FinishCellEdit(false);
        }

        //------------
        //PUBLIC METHODS
        //-------------
        
        /// <summary>
        /// Standard load - start editing an existing program, profile or project.
        /// </summary>
        /// <param name="_WorkingProfile">Profile (may be needed to calculate defaults)</param>
        /// <param name="_WorkingProject">The project that we're editing.</param>
        /// <param name="_EditingTarget">that we're starting editing at / finishing editing at</param>
        public void InitControl(Profile _WorkingProfile, Project _WorkingProject, GlobalTarget _EditingTarget)
        {
            // Clearing the custom options makes WorkingOptions fall back to the editing target.
            CustomOptions = null; DefaultCustomOptions = null;
            // Program options are edited on a clone, so SystemConfig is untouched until the caller
            // saves ProgramOptions. For the other targets, ProgramOptions keeps whatever it held
            // before.
            if (_EditingTarget == GlobalTarget.Program) ProgramOptions = LADRlibSystem.SystemConfig.Options.Clone();  //These are the working options, which we'll write to file if they are ApplyToProject
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
            EditingTarget = _EditingTarget;
        }

        /// <summary>
        /// Load WITHOUT a mode / without a profile / project / program context (i.e., edit ALL of the listed options. Used for automation setup, for instance, which is a custom list of options that we don't want everywhere else, and on which undo/redo functionality has been implemented already)
        /// </summary>
        /// <param name="TargetOptions">The option list that we will edit</param>
        /// <param name="_DefaultOptions">The default options to use when things get reset</param>
        /// <param name="DefaultLabel">The text of the button that loads the defaults</param>
        public void InitControlToModularOptions(ModularOptions TargetOptions, ModularOptions _DefaultOptions, string DefaultLabel)
        {
            // EditingTarget is left as it was, because a non-null CustomOptions bypasses it in
            // WorkingOptions.
            WorkingProfile = null;
            WorkingProject = null;
            CustomOptions = TargetOptions;
            DefaultCustomOptions = _DefaultOptions;
            CustomDefaultLabel = DefaultLabel;
        }

        private void FilterAndSetTableObjects()
        {
            // Restricted options are always hidden, and Beta options are hidden in release builds.
            // The name filter is a case-insensitive substring test: "lock" matches
            // "Profile.Management.LockProjects". An empty filter shows every remaining option.
            List<ModularOption> Options = WorkingOptions.Options;

            string FilterText = tstbNameFilter.Text;

            List<ModularOption> DisplayedOptions = new List<ModularOption>();
            foreach (ModularOption ThisOption in Options)
            {
                if (ThisOption.Status == ModularOptionStatus.Hidden) continue;
                if (ThisOption.Status == ModularOptionStatus.DevelOnly)
                    if (LADRlibSystem.DEVELOPMENT_VERSION == false) continue;
                if (FilterText != null)
                    if (FilterText != "")
                        if (ThisOption.Name.ToLowerInvariant().Contains(FilterText.ToLowerInvariant()) == false) continue;

                DisplayedOptions.Add(ThisOption);
            }

            // SetObjects replaces the whole list, so each filter change rebuilds the rows.
            olvOptionsTable.SetObjects(DisplayedOptions);        
        }

        /// <summary>
        /// Update the table so it shows the correct values.
        /// </summary>
        public void UpdateGUI()
        {
            // LayoutGUI still runs while the panel is not yet in a form. Nothing after it does,
            // and nothing runs once the form is closing or disposed.
            if (IsFormSavingAndClosing == true) return;
            LayoutGUI();
            if (FindForm() == null) return;
            if (FindForm().IsDisposed || FindForm().Disposing) return;

            // View-only disables both the Value column editor and the defaults button. Row-level
            // rules are applied separately in CellEditStarting.
            if (ViewOnly == true)
            {
                toolStripButton3.Enabled = false;
                olvColumn4.IsEditable = false;
            }
            else
            {
                toolStripButton3.Enabled = true;
                olvColumn4.IsEditable = true;
            }

            // A label passed to InitControlToModularOptions overrides the per-target button text.
            if (CustomDefaultLabel != "")
                toolStripButton3.Text = CustomDefaultLabel;
            else
            {
                switch (EditingTarget)
                {
                    case GlobalTarget.Program:
                        toolStripButton3.Text = "Load Defaults";
                        break;

                    case GlobalTarget.Profile:
                        toolStripButton3.Text = "Load Defaults";
                        break;

                    case GlobalTarget.Project:
                        toolStripButton3.Text = "Load Defaults from Profile";
                        break;
                }                
            }

            // LockableInProject only matters when editing a project, so the column is hidden for
            // other targets.
            if (EditingTarget != GlobalTarget.Project)
                olvCol_LockableInProject.IsVisible = false;
            else olvCol_LockableInProject.IsVisible = true;

            // Changes to IsVisible only take effect once the columns are rebuilt.
            olvOptionsTable.RebuildColumns();
            FilterAndSetTableObjects();

            if (ViewOnly == true) tslViewOnly.Visible = true;
            else tslViewOnly.Visible = false;

            if (LockedToProfile == true) tslLockedToProfile.Visible = true;
            else tslLockedToProfile.Visible = false;

            // The separator is shown only when at least one of the two status labels is visible.
            tspViewOnly.Visible = tslViewOnly.Visible || tslLockedToProfile.Visible;
        }

        /// <summary>
        /// Update any objects in the GUI, if we're not just saving and closing this form.
        /// </summary>
        private void UpdateObjects()
        {
            if (IsFormSavingAndClosing == true) return;

            OnWasEdited();
            return;
        }

        /// <summary>
        /// Make sure the GUI layout is optimized for the current size of the form (and on a high DPI screen etc.)
        /// </summary>
        public void LayoutGUI()
        {

        }
        
        //-----------------------------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        public OptionsPanel()
        {
            InitializeComponent();

            //Fix the panel so that get and put in the same field works, since number values can be represented as string but we want to write them as integers if that is the type being displayed!
            olvColumn4.AspectGetter = delegate (object x)
            {
                return ((ModularOption)x).Get();
            };

            // Only string values are written back here. The combo and numeric editors set the
            // option themselves in CellEditFinishing, so a non-string value such as the decimal
            // from a NumericUpDown is ignored by this putter.
            olvColumn4.AspectPutter = delegate (object x, object NewValue)
            {
                ModularOption OptionInRow = (ModularOption)x;

                if (NewValue is string)
                    OptionInRow.SetFromString(NewValue as string);
            };
        }

        //----------------
        //        EVENTS
        //----------------

        private void olvOptionsTable_CellEditStarting(object sender, BrightIdeasSoftware.CellEditEventArgs e)
        {
            // Edits are refused when the panel is view-only, for ModuleEditable or Restricted
            // rows, and for Beta rows in release builds. In a project that is locked to its
            // profile, LockableInProject profile-default rows are refused too.
            if (ViewOnly == true)
            {
                e.Cancel = true;
                return;
            }

            //Can't edit Padlocked or restricted rows
            ModularOption OptionInRow = (ModularOption)e.RowObject;

            if (OptionInRow.Status == ModularOptionStatus.Disabled)
            {
                e.Cancel = true;
                return;
            }
            if (OptionInRow.Status == ModularOptionStatus.Hidden)
            {
                e.Cancel = true;
                return;
            }
            if (OptionInRow.Status == ModularOptionStatus.DevelOnly)
                if (LADRlibSystem.DEVELOPMENT_VERSION == false)
                {
                    e.Cancel = true;
                    return;
                }

            if ((EditingTarget == GlobalTarget.Project) && (LockedToProfile == true))
            {
                if (OptionInRow.Behaviour == ModularOptionBehaviour.ProfileIsDefault)
                    if (OptionInRow.LockableInProject == true)
                    {
                        e.Cancel = true;
                        return;
                    }
            }


            // Strings with a list of allowed values get a drop-down list. Other strings fall
            // through to the table's default text editor.
            if (OptionInRow.TypeOfOption == ModularOptionType.String)
                if ((OptionInRow.StringEnumValues != null) && (OptionInRow.StringEnumValues.Count > 0))
                {
                    //Show an enumerated string value, from the possible values stored for that string.
                    ComboBox NewCell = new ComboBox();
                    NewCell.Bounds = e.CellBounds;
                    NewCell.Font = ((ObjectListView)sender).Font;
                    NewCell.DropDownStyle = ComboBoxStyle.DropDownList;

                    // This sorts the option's own StringEnumValues list in place, not a copy.
                    OptionInRow.StringEnumValues.Sort();
                    foreach (string s in OptionInRow.StringEnumValues)
                        NewCell.Items.Add(s);

                    // With DropDownList style, setting Text selects the matching item.
                    NewCell.Text = OptionInRow.Get();
                    e.Control = NewCell;
                }

            if (OptionInRow.TypeOfOption == ModularOptionType.Boolean)
            {
                ComboBox NewCell = new ComboBox();
                NewCell.Bounds = e.CellBounds;
                NewCell.Font = ((ObjectListView)sender).Font;
                NewCell.DropDownStyle = ComboBoxStyle.DropDownList;

                // The items are spelled as they are so that Get() and SetFromString round-trip
                // through the combo text.
                NewCell.Items.Add("False");
                NewCell.Items.Add("True");

                NewCell.Text = OptionInRow.Get();
                e.Control = NewCell;
            }

            if (OptionInRow.TypeOfOption == ModularOptionType.Double)
            {
                NumericUpDown NewCell = new NumericUpDown();
                // The range is widened to the whole decimal range before Value is assigned,
                // because NumericUpDown throws when Value falls outside Minimum..Maximum. The
                // option's own bounds are applied afterwards, and NumericUpDown clamps the current
                // value into them. The (decimal) cast throws OverflowException for NaN, infinity
                // or values beyond decimal's range.
                NewCell.Minimum = decimal.MinValue;
                NewCell.Maximum = decimal.MaxValue;
                NewCell.Value = (decimal)OptionInRow.DoubleValue;
                // Three decimal places are shown, so 0.12345 is displayed as 0.123.
                NewCell.DecimalPlaces = 3;
                NewCell.Bounds = e.CellBounds;
                NewCell.Font = ((ObjectListView)sender).Font;
                // Option bounds are enforced only in release builds. Development builds accept any
                // value.
                if (LADRlibSystem.DEVELOPMENT_VERSION == false)
                {
                    if (OptionInRow.MaxDoubleValue.HasValue && OptionInRow.MinDoubleValue.HasValue)
                    {
                        NewCell.Minimum = (decimal)OptionInRow.MinDoubleValue.Value;
                        NewCell.Maximum = (decimal)OptionInRow.MaxDoubleValue.Value;
                    }
                    else if (OptionInRow.MaxDoubleValue.HasValue)
                    {
                        NewCell.Minimum = decimal.MinValue;
                        NewCell.Maximum = (decimal)OptionInRow.MaxDoubleValue.Value;
                    }
                    else if (OptionInRow.MinDoubleValue.HasValue)
                    {
                        NewCell.Minimum = (decimal)OptionInRow.MinDoubleValue.Value;
                        NewCell.Maximum = decimal.MaxValue;
                    }
                    else
                    {
                        NewCell.Minimum = decimal.MinValue;
                        NewCell.Maximum = decimal.MaxValue;
                    }
                }
                e.Control = NewCell;
            }

            if (OptionInRow.TypeOfOption == ModularOptionType.Integer)
            {
                NumericUpDown NewCell = new NumericUpDown();
                NewCell.Minimum = decimal.MinValue;
                NewCell.Maximum = decimal.MaxValue;
                NewCell.Value = (decimal)OptionInRow.IntegerValue;
                // With no decimal places the value stays whole, so the (int) cast in
                // CellEditFinishing loses nothing.
                NewCell.DecimalPlaces = 0;
                NewCell.Bounds = e.CellBounds;
                NewCell.Font = ((ObjectListView)sender).Font;
                if (LADRlibSystem.DEVELOPMENT_VERSION == false)
                {
                    if (OptionInRow.MaxIntegerValue.HasValue && OptionInRow.MinIntegerValue.HasValue)
                    {
                        NewCell.Minimum = (decimal)OptionInRow.MinIntegerValue.Value;
                        NewCell.Maximum = (decimal)OptionInRow.MaxIntegerValue.Value;
                    }
                    else if (OptionInRow.MaxIntegerValue.HasValue)
                    {
                        NewCell.Minimum = decimal.MinValue;
                        NewCell.Maximum = (decimal)OptionInRow.MaxIntegerValue.Value;
                    }
                    else if (OptionInRow.MinIntegerValue.HasValue)
                    {
                        NewCell.Minimum = (decimal)OptionInRow.MinIntegerValue.Value;
                        NewCell.Maximum = decimal.MaxValue;
                    }
                    else
                    {
                        NewCell.Minimum = decimal.MinValue;
                        NewCell.Maximum = decimal.MaxValue;
                    }
                }
                e.Control = NewCell;
            }
        }

        private void olvOptionsTable_CellEditFinishing(object sender, BrightIdeasSoftware.CellEditEventArgs e)
        {
            // Only uncancelled edits of the Value column are committed here. Each type reads the
            // value back from the editor control created in CellEditStarting.
            if (e.Cancel == true) return;

            if (e.Column != olvColumn4) return;

            ModularOption OptionInRow = (ModularOption)e.RowObject;

            if (OptionInRow.TypeOfOption == ModularOptionType.String)
                if ((OptionInRow.StringEnumValues != null) && (OptionInRow.StringEnumValues.Count > 0))
                {
                    ComboBox ValueControl = e.Control as System.Windows.Forms.ComboBox;
                    OptionInRow.Set(ValueControl.Text);
                    return;
                }

            if (OptionInRow.TypeOfOption == ModularOptionType.Boolean)
            {
                ComboBox ValueControl = e.Control as System.Windows.Forms.ComboBox;
                OptionInRow.SetFromString(ValueControl.Text);
                return;
            }

            if (OptionInRow.TypeOfOption == ModularOptionType.Integer)
            {
                NumericUpDown ValueControl = e.Control as System.Windows.Forms.NumericUpDown;
                OptionInRow.Set((int)ValueControl.Value);
                return;
            }

            if (OptionInRow.TypeOfOption == ModularOptionType.Double)
            {
                NumericUpDown ValueControl = e.Control as System.Windows.Forms.NumericUpDown;
                OptionInRow.Set((double)ValueControl.Value);
                return;
            }
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // Custom defaults win over the per-target defaults. Project defaults are taken from
            // the profile, so WorkingProfile must be set when editing a project.
            if (DefaultCustomOptions != null)
                WorkingOptions.ApplyDefaults(DefaultCustomOptions);
            else
            {
                //If we've been given custom options to edit, apply the custom default set to those, otherwise apply the correct set of defaults for whatever we're editing (program, profile or project)
                switch (EditingTarget)
                {
                    case GlobalTarget.Program:
                        ProgramOptions.ApplyDefaultsToProgram();
                        break;
                    case GlobalTarget.Profile:
                        WorkingProfile.Options.ApplyDefaultsToProfile();
                        break;
                    case GlobalTarget.Project:
                        WorkingProject.Options.ApplyDefaultsToProject(WorkingProfile.Options);
                        break;
                } //switch EditingTarget
            }         
            OnWasEdited();
        }

        private void olvOptionsTable_FormatRow(object sender, BrightIdeasSoftware.FormatRowEventArgs e)
        {
            ModularOption This = e.Model as ModularOption;
            bool ShouldLighten = false;

            // Beta rows in release builds, ModuleEditable rows and Restricted rows are greyed and
            // italicised to match the rows that CellEditStarting refuses.
            switch (This.Status)
            {
                case ModularOptionStatus.DevelOnly:
                    ShouldLighten = !LADRlibSystem.DEVELOPMENT_VERSION;
                    break;
                case ModularOptionStatus.Disabled:
                case ModularOptionStatus.Hidden:
                    ShouldLighten = true;
                    break;
            }

            if (ShouldLighten == true)
            {
                // Each call lightens the colour further, so three calls give a strongly faded
                // text.
                e.Item.ForeColor = ColourHelper.Lighten(e.Item.ForeColor);
                e.Item.ForeColor = ColourHelper.Lighten(e.Item.ForeColor);
                e.Item.ForeColor = ColourHelper.Lighten(e.Item.ForeColor);
                e.Item.Font = new Font(e.Item.Font, FontStyle.Italic);
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged, which refilters the table.
            tstbNameFilter.Text = "";
        }

        private void tstbNameFilter_TextChanged(object sender, EventArgs e)
        {
            FilterAndSetTableObjects();
        }

        private void olvOptionsTable_CellEditFinished(object sender, BrightIdeasSoftware.CellEditEventArgs e)
        {
            //When in a profile, save list of edited behaviours that have been changed.
            ModularOption OptionInRow = (ModularOption)e.RowObject;

            // After a profile edit, the loaded project's locked options are re-synced with the
            // profile.
            if ((EditingTarget == GlobalTarget.Profile) && (WorkingProfile != null))
            {
                if ((WorkingProject != null))
                    WorkingProject.Options.UpdateAllLockedProjectOptions(WorkingProfile);

                // Profile-default option names are recorded once each. The caller uses this list
                // to know that the profile must be resaved for projects to read the change.
                if ((OptionInRow.Behaviour == ModularOptionBehaviour.ProfileIsDefault) || (OptionInRow.Behaviour == ModularOptionBehaviour.ProfileIsModuleDefault))
                {
                    if (!DefaultProfileOptionsEdited.Contains(OptionInRow.Name))
                        DefaultProfileOptionsEdited.Add(OptionInRow.Name);
                }
            }
            // While saving and closing, no edit event is raised, so the parent does not react
            // again.
            if (IsFormSavingAndClosing == false) OnWasEdited();  //So it can be saved
        }
    }
}
