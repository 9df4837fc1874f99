using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Util;

namespace LorsaNor.SettingsAndOptions
{
    /// <summary>
    /// Builds one editor row per ModularOption and writes edits straight back into those same
    /// option objects. The Undo button restores values from clones taken in InitControl. Dependency
    /// triggers switch controls on or off by option value. Every lookup finds a control by its Tag
    /// holding a ModularOption, so the Tag must stay set on the editing control.
    /// </summary>
    public class ModularOptionsPanel : UserControl
    {
        /// <summary>
        /// Raised when any edit is made to the contents.
        /// </summary>
        public event EventHandler WasEdited;

        /// <summary>
        /// Raises the edit event.
        /// </summary>
        public void OnWasEdited()
        {
            if (WasEdited != null)
            {
                WasEdited(this, EventArgs.Empty);
            }
            else
            {
                // With no subscriber the panel refreshes itself here. When a handler is attached,
                // UpdateGUI is not called, so the undo button and trigger states refresh only if
                // that handler does it.
                UpdateGUI(); //dirty hack if nothing has registered the change.
            }
        }


        /// <summary>
        /// In order to enable the "undo" function, the options are copied here each time the GUI is loaded.
        /// </summary>
        private List<ModularOption> OptionsBackupForUndo = new List<ModularOption>();

        /// <summary>
        /// Pulls in the locations of appearance options.
        /// </summary>
        private List<ModularOptionAppearanceOptions> Appearances = new List<ModularOptionAppearanceOptions>();

        /// <summary>
        /// Describes how one option may trigger enabling or disabling a control.
        /// </summary>
        public class ModularOptionDependencyTrigger
        {
            /// <summary>
            /// The triggering option name.
            /// </summary>
            public string OptionName = "";

            /// <summary>
            /// Gets the LCase version of the option name.
            /// </summary>
            public string NameAsLower
            {
                get { return OptionName.ToLowerInvariant(); }
            }

            /// <summary>
            /// Describes which value will trigger it. Suppored are: string, bool.
            /// </summary>
            public object MatchingValue;

            /// <summary>
            /// These are the controls to set Enabled on (if criteria match).
            /// </summary>
            public List<string> ControlsToEnable = new List<string>();

            /// <summary>
            /// These are the controls to set Disabled on (if criteria match).
            /// </summary>
            public List<string> ControlsToDisable = new List<string>();

            /// <summary>
            /// Tests if an option matches the dependency at this trigger. check the concrete type.
            /// </summary>
            /// <param name="TheOption">The option to test.</param>
            /// <returns>True if it matches.</returns>
            public bool Matches(ModularOption TheOption)
            {
                // Strings are compared case-sensitively with ==. A null MatchingValue, or any type
                // other than string or bool, reaches the throw.
                if (MatchingValue is string)
                {
                    return TheOption.StringValue == (string)MatchingValue;
                }
                else if (MatchingValue is bool)
                {
                    return TheOption.BooleanValue == (bool)MatchingValue;
                }
                throw new Exception("Unsupported triggering type.");
            }

            /// <summary>
            /// Creates a new dependency trigger.
            /// </summary>
            /// <param name="_Name"></param>
            /// <param name="_Value"></param>
            /// <param name="ToEnable"></param>
            /// <param name="ToDisable"></param>
            public ModularOptionDependencyTrigger(string _Name, object _Value, List<string> ToEnable, List<string> ToDisable)
            {
                OptionName = _Name;
                MatchingValue = _Value;
                // Null lists are accepted and treated as empty. The entries are copied, so later
                // changes to the passed list do not affect the trigger.
                if (ToEnable != null) { ControlsToEnable.AddRange(ToEnable); }
                if (ToDisable != null) { ControlsToDisable.AddRange(ToDisable); }
            }
        }

        /// <summary>
        /// Holds a list of dependency rules.
        /// </summary>
        private List<ModularOptionDependencyTrigger> Triggers = new List<ModularOptionDependencyTrigger>();


        /// <summary>
        /// Describes how to layout a single option.
        /// </summary>
        public class ModularOptionAppearanceOptions
        {
            /// <summary>
            /// The option to describe.
            /// </summary>
            public string OptionName = "";

            /// <summary>
            /// Gets the LCase version of the option name.
            /// </summary>
            public string NameAsLower
            {
                get { return OptionName.ToLowerInvariant(); }
            }

            /// <summary>
            /// How to label it and its controls.
            /// </summary>
            public string NiceName = "";

            /// <summary>
            /// This will cause the control to display in its own special fashion.
            /// </summary>
            public SpecialControlType SpecialControl;

            /// <summary>
            /// If the option is a floating type, this sets the precision for display.
            /// </summary>
            public int NumDecimalPlaces = 3;

            /// <summary>
            /// If the option is a list of numbers, this sets the minimum.
            /// </summary>
            public int NumMassesMin = 2;

            /// <summary>
            /// If the option is a list of numbers, this sets the maximum.
            /// </summary>
            public int NumMassesMax = -1;

            /// <summary>
            /// If the control is a multiline string box, this gives a set height.
            /// </summary>
            public int NumTextLines = 1;

            /// <summary>
            /// If the control should be read-only.
            /// </summary>
            public bool ReadOnly;

            /// <summary>
            /// If the control can invoke a method when it's changed.
            /// </summary>
            public Action CodeToRunOnChange;


            /// <summary>
            /// If the control can invoke a method from a generic button: The button image.
            /// </summary>
            public Image GenericButtonImage = null;

            /// <summary>
            /// If the control can invoke a method from a generic button: The label.
            /// </summary>
            public string GenericButtonLabel = "";

            /// <summary>
            /// If the control can invoke a method from a generic button: The actual method to run.
            /// </summary>
            public Action GenericButtonAction;

            /// <summary>
            /// Creates a new appearance specification.
            /// </summary>
            /// <param name="Name">The option to describe.</param>
            public ModularOptionAppearanceOptions(string Name)
            {
                OptionName = Name;
                // The label defaults to the last dot-separated part of the name. For example,
                // "Group.Sub.Width" gives "Width" and "A.B." gives "B"; an empty name leaves
                // NiceName empty.
                string[] Bits = OptionName.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
                if (Bits.Length > 0)
                {
                    NiceName = Bits[Bits.Length - 1];
                }
            }

            /// <summary>
            /// Creates a new appearance specification.
            /// </summary>
            /// <param name="Name">The option to describe.</param>
            /// <param name="NameToShow">How to label it and its controls.</param>
            public ModularOptionAppearanceOptions(string Name, string NameToShow)
            {
                OptionName = Name;
                NiceName = NameToShow;
            }

            /// <summary>
            /// Creates a new appearance specification.
            /// </summary>
            /// <param name="Name">The option to describe.</param>
            /// <param name="NameToShow">How to label it and its controls.</param>
            /// <param name="_SpecialControl">This will cause the control to display in its own special fashion.</param>
            public ModularOptionAppearanceOptions(string Name, string NameToShow, SpecialControlType _SpecialControl)
            {
                OptionName = Name;
                NiceName = NameToShow;
                SpecialControl = _SpecialControl;
            }

            /// <summary>
            /// Creates a new appearance specification.
            /// </summary>
            /// <param name="Name">The option to describe.</param>
            /// <param name="NameToShow">How to label it and its controls.</param>
            /// <param name="_SpecialControl">This will cause the control to display in its own special fashion.</param>
            /// <param name="Precision">If the option is a floating type, this sets the precision for display.</param>
            public ModularOptionAppearanceOptions(string Name, string NameToShow, SpecialControlType _SpecialControl, int Precision)
            {
                OptionName = Name;
                NiceName = NameToShow;
                SpecialControl = _SpecialControl;
                NumDecimalPlaces = Precision;
            }

            /// <summary>
            /// Creates a new appearance specification.
            /// </summary>
            /// <param name="Name">The option to describe.</param>
            /// <param name="NameToShow">How to label it and its controls.</param>
            /// <param name="Precision">If the option is a floating type, this sets the precision for display.</param>
            public ModularOptionAppearanceOptions(string Name, string NameToShow, int Precision)
            {
                OptionName = Name;
                NiceName = NameToShow;
                NumDecimalPlaces = Precision;
            }

            /// <summary>
            /// True if it has a genreic button.
            /// </summary>
            public bool HasGenericButton
            {
                // Both a non-empty label and an action are required; an image alone does not
                // create the button.
                get { return !string.IsNullOrEmpty(GenericButtonLabel) & GenericButtonAction != null; }
            }

            /// <summary>
            /// Sets the generic button.
            /// </summary>
            /// <param name="Label"></param>
            /// <param name="ToDo"></param>
            public void SetGenericButton(string Label, Action ToDo)
            {
                GenericButtonLabel = Label;
                GenericButtonAction = ToDo;
            }


            /// <summary>
            /// Sets the generic button.
            /// </summary>
            /// <param name="Label"></param>
            /// <param name="ToDo"></param>
            public void SetGenericButton(string Label, Action ToDo, Image _BtnImage)
            {
                GenericButtonLabel = Label;
                GenericButtonAction = ToDo;
                GenericButtonImage = _BtnImage;
            }
        }

        /// <summary>
        /// Describes a special way to handle an option as a control.
        /// provided for convenience only. the functionality could be better refactored into a generic control.
        /// </summary>
        public enum SpecialControlType
        {
            /// <summary>
            /// None.
            /// </summary>
            None = 0,

            /// <summary>
            /// This control will have a trackbar as well as any other controls; for numbers.
            /// </summary>
            Slider,

            /// <summary>
            /// This control will be read from the untyped string attribute. For mass lists.
            /// </summary>
            MassList
        }

        /// <summary>
        /// This is used only to open the mass selection dialog from B_Click.
        /// </summary>
        Project WorkingProject = null;

        /// <summary>
        /// Creates a new options panel.
        /// </summary>
        public ModularOptionsPanel()
        {
            InitializeComponent();
            // Rows are 1.5 times a default TextBox height; for example, a 20-pixel box gives
            // RowHeight 30.
            RowHeight = (int)((new TextBox().Height) * 1.5);
            CellPadding = 6;
        }

        /// <summary>
        /// This is the scale between double option values and TrackBar integer positions.
        /// </summary>
        double TrackBarPrecisionFactor = 100000;

        /// <summary>
        /// Removes all the controls.
        /// </summary>
        public void ClearControls()
        {
            panel1.Controls.Clear();
        }


        /// <summary>
        /// Tells the control to fit its contents, up to a given size.
        /// DockStyle Fill is enough to stop this resizing.
        /// </summary>
        /// <param name="MaxSize"></param>
        public void AutoSize(Size MaxSize)
        {
            //Measure the controls
            List<int> Rights = new List<int>();
            List<int> Bottoms = new List<int>();
            foreach (Control C in panel1.Controls)
            {
                if (C != toolStrip1) //ignore toolstrip
                {
                    Rights.Add(C.Right);
                    Bottoms.Add(C.Bottom);
                }
            }

            // Max throws on an empty list, so panel1 must hold at least one control before this is
            // called.
            int TheWidth = Rights.Max() + panel1.Padding.Horizontal;
            // The toolstrip sits outside panel1, docked at the bottom, so its height is added. For
            // example, a bottom of 200, vertical padding 12 and toolstrip 39 give 251.
            int TheHeight = (Bottoms.Max() + panel1.Padding.Vertical) + toolStrip1.Height;

            //limits
            if (TheWidth > MaxSize.Width) { TheWidth = MaxSize.Width; }
            if (TheHeight > MaxSize.Height) { TheHeight = MaxSize.Height; }

            //apply.
            this.Size = new Size(TheWidth, TheHeight);
        }

        /// <summary>
        /// Prepares the GUI for showing a list of ModularOptions, possibly in Groups with appearance options and dependency triggers as well.
        /// </summary>
        /// <param name="_WorkingProject">The working project, used for mass selection.</param>
        /// <param name="Options">The list of options to show the editor for.</param>
        /// <param name="_Appearances"></param>
        /// <param name="Groups"></param>
        /// <param name="_Triggers"></param>
        public void InitControl(Project _WorkingProject, List<ModularOption> Options, List<ModularOptionAppearanceOptions> _Appearances, List<Tuple<string, List<string>>> Groups, List<ModularOptionDependencyTrigger> _Triggers)
        {
            WorkingProject = _WorkingProject;
            Appearances = _Appearances;

            this.SuspendLayout();

            ClearControls();
            if (Groups == null || Groups.Count <= 0)
            {
                //No Groups - just make one table
                LayoutControlTable(Options, panel1);
            }
            else
            {
                //Groups - make a table per Group.
                int StackingY = panel1.Padding.Top;
                foreach (Tuple<string, List<string>> Group in Groups)
                {
                    GroupBox NewGB = new GroupBox();
                    NewGB.Text = Group.Item1;
                    NewGB.Padding = new Padding(6);

                    List<ModularOption> OptionsInGroup = new List<ModularOption>();
                    // Names not found among Options are skipped silently. When groups are given,
                    // only options named in some group get a control, and a name listed in two
                    // groups gets two controls sharing one option.
                    foreach (string OptionName in Group.Item2)
                    {
                        ModularOption FoundOption = GetOption(Options, OptionName);
                        if (FoundOption != null) { OptionsInGroup.Add(FoundOption); }
                    }
                    Size GroupContentSize = LayoutControlTable(OptionsInGroup, NewGB);
                    // Padding is counted twice on each axis. With padding 6, that adds 24 to the
                    // content width and height. SetTableWidth later resets the width to the table
                    // width plus one horizontal padding.
                    NewGB.Size = new Size(GroupContentSize.Width + (NewGB.Padding.Horizontal * 2), GroupContentSize.Height + (NewGB.Padding.Vertical * 2));
                    NewGB.Location = new Point(0, StackingY);
                    StackingY += NewGB.Size.Height + 12;
                    panel1.Controls.Add(NewGB);
                }
            }
            
            this.ResumeLayout();

            //Block editing until future changes are detected.
            OptionsBackupForUndo = new List<ModularOption>();
            // Clones are taken after layout, so the backup holds the values as first shown. Undo
            // restores to this point, not to any later save.
            for (int i = 0; i < Options.Count; i++)
            {
                OptionsBackupForUndo.Add(Options[i].Clone());
            }
            AnyValueChanged = false;
            // Triggers from earlier calls are replaced by the ones given here.
            Triggers.Clear();
            if (_Triggers != null) { Triggers.AddRange(_Triggers); }
            UpdateGUI();
        }

        /// <summary>
        /// Returns the resulting size.
        /// </summary>
        /// <param name="Options"></param>
        /// <param name="ParentControl"></param>
        private Size LayoutControlTable(List<ModularOption> Options, Control ParentControl)
        {
            TableLayoutPanel NewContainer = new TableLayoutPanel();
            // Placing the table at DisplayRectangle keeps it clear of a GroupBox caption and
            // padding.
            NewContainer.Location = new Point(ParentControl.DisplayRectangle.Left, ParentControl.DisplayRectangle.Top);
            NewContainer.RowCount = Options.Count;
            NewContainer.ColumnCount = 4;
            ParentControl.Controls.Add(NewContainer);
            for (int i = 0; i < Options.Count; i++)
            {
                ModularOptionAppearanceOptions TheAppearance = GetAppearance(Options[i].Name);
                //Column A - Name
                Label NameLabel = new Label();
                NameLabel.Text = TheAppearance.NiceName;
                NameLabel.AutoSize = true;
                NameLabel.Anchor = AnchorStyles.Left;
                NewContainer.Controls.Add(NameLabel, 0, i);

                //Column B - Control
                Control TheControl = CreateControl(Options[i], TheAppearance);
                TheControl.Anchor = AnchorStyles.Left;
                NewContainer.Controls.Add(TheControl, 1, i);

                //Column C - Type and range.
                Label OptionGuidance = new Label();
                // String options get no type or range guidance.
                if (Options[i].TypeOfOption != ModularOptionType.String) { OptionGuidance.Text = Options[i].Guidance(); }
                OptionGuidance.Anchor = AnchorStyles.Left;
                OptionGuidance.AutoSize = true;
                NewContainer.Controls.Add(OptionGuidance, 2, i);

                //Column D - hELP text.
                Label HelpLabel = new Label();
                HelpLabel.Text = Options[i].Description;
                HelpLabel.Anchor = AnchorStyles.Left;
                HelpLabel.AutoSize = true;
                NewContainer.Controls.Add(HelpLabel, 3, i);
            }

            //Set the row heights based on contents.
            int StackedRowsHeight = 0;
            NewContainer.RowStyles.Clear();
            for (int i = 0; i < NewContainer.RowCount; i++)
            {
                int NumLines = GetAppearance(Options[i].Name).NumTextLines;
                // The local RowHeight hides the field, hence this.RowHeight. For example, a base
                // row of 30 gives 36 for one line and 96 for three lines with CellPadding 6.
                int RowHeight = this.RowHeight * NumLines + CellPadding;
                NewContainer.RowStyles.Add(new RowStyle(SizeType.Absolute, RowHeight));
                StackedRowsHeight += RowHeight;
            }
            NewContainer.Height = StackedRowsHeight;

            //size it and allow for resize.
            SetTableWidth(NewContainer, toolStripButton3.Checked);
            return NewContainer.Size;
        }

        private Control CreateControl(ModularOption TheOption, ModularOptionAppearanceOptions Appearance)
        {
            //Determine the control to use for a value.
            //box for Txt string
            //mass list editor box for privatemass
            //check for bool
            //numeric for all other values.

            if (TheOption.TypeOfOption == ModularOptionType.String && TheOption.StringEnumValues != null && TheOption.StringEnumValues.Count > 0)
            {
                // Branch order matters. A string option with enum values always gets a drop-down,
                // even when MassList or a generic button is also configured.
                ComboBox cmb = new ComboBox();
                cmb.DropDownStyle = ComboBoxStyle.DropDownList;
                // This sorts the option's own list in place, not a copy.
                TheOption.StringEnumValues.Sort();
                foreach (string s in TheOption.StringEnumValues)
                {
                    cmb.Items.Add(s);
                }
                SetOptionValueOnControl(cmb, TheOption);
                cmb.Tag = TheOption;
                cmb.SelectedIndexChanged += GenericValueChanged;
                // ComboBox, CheckBox and TrackBar lack ReadOnly, so read-only is expressed by
                // disabling them.
                cmb.Enabled = !Appearance.ReadOnly;
                return cmb;
            }
            else if (TheOption.TypeOfOption == ModularOptionType.String && Appearance.SpecialControl == SpecialControlType.MassList)
            {
                Panel Pnl = new Panel() { AutoSize = true };

                TextBox Box = new TextBox();
                SetOptionValueOnControl(Box, TheOption);
                Pnl.Controls.Add(Box);

                Button Btn = new Button();
                Btn.Image = LorsaNor_Icons_v1.Search_16;
                Btn.Text = "";
                Btn.Size = new Size(22, 22);
                Btn.Location = new Point(Box.Right + 3, Box.Top);
                Btn.Tag = Box;
                Btn.Click += B_Click;
                Pnl.Controls.Add(Btn);

                // Only the TextBox carries the option. The button's Tag points to the box so
                // B_Click can reach both the text and, through it, the option.
                Box.Tag = TheOption;
                Box.TextChanged += GenericValueChanged;
                Box.ReadOnly = Appearance.ReadOnly;
                Btn.Enabled = !Appearance.ReadOnly;
                return Pnl;
            }
            else if (TheOption.TypeOfOption == ModularOptionType.String && Appearance.HasGenericButton)
            {
                Panel Pnl = new Panel() { AutoSize = true };

                TextBox Box = new TextBox();
                SetOptionValueOnControl(Box, TheOption);
                Pnl.Controls.Add(Box);

                Button Btn = new Button();
                Btn.Image = Appearance.GenericButtonImage;
                Btn.Text = Appearance.GenericButtonLabel;
                Btn.AutoSize = true;
                if (Btn.Image != null)
                {
                    Btn.ImageAlign = ContentAlignment.MiddleLeft;
                    Btn.TextAlign = ContentAlignment.MiddleRight;
                }
                else
                {
                    Btn.TextAlign = ContentAlignment.MiddleCenter;
                }
                Btn.Location = new Point(Box.Right + 3, Box.Top);
                Btn.Tag = Appearance.GenericButtonAction;
                Btn.Click += GB_Click;
                Pnl.Controls.Add(Btn);

                Box.Tag = TheOption;
                Box.TextChanged += GenericValueChanged;
                Box.ReadOnly = Appearance.ReadOnly;
                Btn.Enabled = !Appearance.ReadOnly;
                return Pnl;
            }
            else if (TheOption.TypeOfOption == ModularOptionType.String)
            {
                TextBox Box = new TextBox();
                if (Appearance.NumTextLines > 1)
                {
                    Box.ScrollBars = ScrollBars.Both;
                    Box.Multiline = true;
                    // Multiline boxes double in width and grow by NumTextLines. NumTextLines also
                    // sets the row height, so the two should agree.
                    Box.Width *= 2;
                    Box.Height *= Appearance.NumTextLines;
                }
                SetOptionValueOnControl(Box, TheOption);
                Box.Tag = TheOption;
                Box.TextChanged += GenericValueChanged;
                Box.ReadOnly = Appearance.ReadOnly;
                return Box;
            }
            else if (TheOption.TypeOfOption == ModularOptionType.Value)
            {
                TextBox Box = new TextBox();
                SetOptionValueOnControl(Box, TheOption);
                Box.Tag = TheOption;
                Box.TextChanged += GenericValueChanged;
                Box.ReadOnly = Appearance.ReadOnly;
                return Box;
            }
            else if (TheOption.TypeOfOption == ModularOptionType.Boolean)
            {
                CheckBox Box = new CheckBox();
                SetOptionValueOnControl(Box, TheOption);
                Box.Tag = TheOption;
                Box.CheckedChanged += GenericValueChanged;
                Box.Enabled = !Appearance.ReadOnly;
                return Box;
            }
            else if (TheOption.TypeOfOption == ModularOptionType.Double && Appearance.SpecialControl == SpecialControlType.Slider)
            {
                TrackBar Trk = new TrackBar();
                Trk.Width = 100;
                // The widest int range is set first so assigning the current value in
                // SetOptionValueOnControl is not rejected by the TrackBar's default range. The
                // option's own bounds narrow it afterwards.
                Trk.Minimum = int.MinValue;
                Trk.Maximum = int.MaxValue;
                SetOptionValueOnControl(Trk, TheOption);

                if (TheOption.MaxDoubleValue != null && TheOption.MinDoubleValue != null)
                {
                    // Double sliders store value × TrackBarPrecisionFactor as an int. For example,
                    // 0.25 becomes 25000, and GenericValueChanged divides it back to 0.25. Bounds
                    // and values must stay within about ±21474.8 so the scaled number fits in an
                    // int.
                    Trk.Minimum = (int)(TheOption.MinDoubleValue * TrackBarPrecisionFactor);
                    Trk.Maximum = (int)(TheOption.MaxDoubleValue * TrackBarPrecisionFactor);
                }
                else if (TheOption.MaxDoubleValue != null)
                {
                    Trk.Minimum = int.MinValue;
                    Trk.Maximum = (int)(TheOption.MaxDoubleValue * TrackBarPrecisionFactor);
                }
                else if (TheOption.MinDoubleValue != null)
                {
                    Trk.Minimum = (int)(TheOption.MinDoubleValue * TrackBarPrecisionFactor);
                    Trk.Maximum = int.MaxValue;
                }
                else
                {
                    Trk.Minimum = int.MinValue;
                    Trk.Maximum = int.MaxValue;
                }
                Trk.Tag = TheOption;
                Trk.ValueChanged += GenericValueChanged;
                Trk.Enabled = !Appearance.ReadOnly;
                return Trk;
            }
            else if (TheOption.TypeOfOption == ModularOptionType.Double && !Appearance.ReadOnly)
            {
                NumericUpDown NUD = new NumericUpDown();
                // Wide limits are applied before the value is assigned, because NumericUpDown
                // rejects a Value outside Minimum/Maximum. Its defaults would refuse anything
                // above 100 or below 0. The option's real bounds are applied only after the value
                // is in place.
                NUD.Minimum = new decimal(new int[] {
                    -1,
                    -1,
                    -1,
                    -2147483648});
                NUD.Maximum = new decimal(new int[] {
                    -1,
                    -1,
                    -1,
                    0});
                NUD.DecimalPlaces = Appearance.NumDecimalPlaces;
                SetOptionValueOnControl(NUD, TheOption);

                if (TheOption.MaxDoubleValue != null && TheOption.MinDoubleValue != null)
                {
                    NUD.Minimum = (decimal)TheOption.MinDoubleValue;
                    NUD.Maximum = (decimal)TheOption.MaxDoubleValue;
                }
                else if (TheOption.MaxDoubleValue != null)
                {
                    NUD.Minimum = new decimal(new int[] {
                    -1,
                    -1,
                    -1,
                    -2147483648});
                    NUD.Maximum = (decimal)TheOption.MaxDoubleValue;
                }
                else if (TheOption.MinDoubleValue != null)
                {
                    NUD.Minimum = (decimal)TheOption.MinDoubleValue;
                    NUD.Maximum = new decimal(new int[] {
                    -1,
                    -1,
                    -1,
                    0});
                }
                else
                {
                    NUD.Minimum = new decimal(new int[] {
                    -1,
                    -1,
                    -1,
                    -2147483648});
                    NUD.Maximum = new decimal(new int[] {
                    -1,
                    -1,
                    -1,
                    0});
                }
                NUD.Tag = TheOption;
                // Handlers are attached only after the value and limits are set, so building the
                // control never reports an edit or writes back into the option.
                NUD.TextChanged += GenericTextChanged;
                NUD.ValueChanged += GenericValueChanged;
                return NUD;
            }
            else if (TheOption.TypeOfOption == ModularOptionType.Double && Appearance.ReadOnly)
            {
                // Read-only numbers get a plain TextBox with no change handler, so they never
                // write back.
                TextBox TBox = new TextBox();
                SetOptionValueOnControl(TBox, TheOption);
                TBox.Tag = TheOption;
                TBox.ReadOnly = true;
                return TBox;
            }
            else if (TheOption.TypeOfOption == ModularOptionType.Integer && Appearance.SpecialControl == SpecialControlType.Slider)
            {
                TrackBar Trk = new TrackBar();
                Trk.Width = 100;
                Trk.Minimum = int.MinValue;
                Trk.Maximum = int.MaxValue;
                SetOptionValueOnControl(Trk, TheOption);

                if (TheOption.MaxIntegerValue != null && TheOption.MinIntegerValue != null)
                {
                    Trk.Minimum = (int)TheOption.MinIntegerValue;
                    Trk.Maximum = (int)TheOption.MaxIntegerValue;
                }
                else if (TheOption.MaxIntegerValue != null)
                {
                    Trk.Minimum = int.MinValue;
                    Trk.Maximum = (int)TheOption.MaxIntegerValue;
                }
                else if (TheOption.MinIntegerValue != null)
                {
                    Trk.Minimum = (int)TheOption.MinIntegerValue;
                    Trk.Maximum = int.MaxValue;
                }
                else
                {
                    Trk.Minimum = int.MinValue;
                    Trk.Maximum = int.MaxValue;
                }
                Trk.Tag = TheOption;
                Trk.ValueChanged += GenericValueChanged;
                Trk.Enabled = !Appearance.ReadOnly;
                return Trk;
            }
            else if (TheOption.TypeOfOption == ModularOptionType.Integer & !Appearance.ReadOnly)
            {
                NumericUpDown NUD = new NumericUpDown();
                NUD.Minimum = new decimal(new int[] {
                    -1,
                    -1,
                    -1,
                    -2147483648});
                NUD.Maximum = new decimal(new int[] {
                    -1,
                    -1,
                    -1,
                    0});
                NUD.DecimalPlaces = 0;
                SetOptionValueOnControl(NUD, TheOption);

                if (TheOption.MaxIntegerValue != null && TheOption.MinIntegerValue != null)
                {
                    NUD.Minimum = (decimal)TheOption.MinIntegerValue;
                    NUD.Maximum = (decimal)TheOption.MaxIntegerValue;
                }
                else if (TheOption.MaxIntegerValue != null)
                {
                    NUD.Minimum = new decimal(new int[] {
                    -1,
                    -1,
                    -1,
                    -2147483648});
                    NUD.Maximum = (decimal)TheOption.MaxIntegerValue;
                }
                else if (TheOption.MinIntegerValue != null)
                {
                    NUD.Minimum = (decimal)TheOption.MinIntegerValue;
                    NUD.Maximum = new decimal(new int[] {
                    -1,
                    -1,
                    -1,
                    0});
                }
                else
                {
                    NUD.Minimum = new decimal(new int[] {
                    -1,
                    -1,
                    -1,
                    -2147483648});
                    NUD.Maximum = new decimal(new int[] {
                    -1,
                    -1,
                    -1,
                    0});
                }
                NUD.Tag = TheOption;
                NUD.TextChanged += GenericTextChanged;
                NUD.ValueChanged += GenericValueChanged;
                return NUD;
            }
            else if (TheOption.TypeOfOption == ModularOptionType.Integer & Appearance.ReadOnly)
            {
                TextBox TBox = new TextBox();
                SetOptionValueOnControl(TBox, TheOption);
                TBox.Tag = TheOption;
                TBox.ReadOnly = true;
                return TBox;
            }
            


            // Any type and appearance combination not handled above returns null.
            // LayoutControlTable uses the result without a check, so every option must fit one
            // branch.
            return null;
        }

        /// <summary>
        /// Handles textbox changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GenericTextChanged(object sender, EventArgs e)
        {
            NumericUpDown NUD = sender as NumericUpDown;
            if (NUD == null) { return; }

            ModularOption Opt = NUD.Tag as ModularOption;
            if (Opt == null) { return; }

            string Expected = "";
            if (Opt.TypeOfOption == ModularOptionType.Double) { Expected = Opt.DoubleValue.ToString("N" + NUD.DecimalPlaces.ToString()); }
            else if (Opt.TypeOfOption == ModularOptionType.Integer) { Expected = Opt.IntegerValue.ToString(); }
            else if (Opt.TypeOfOption == ModularOptionType.Value) { Expected = Opt.ValueValue.Number.ToString("N" + NUD.DecimalPlaces.ToString()); }

            // Text typed into the spinner is not committed until ValueChanged fires. A pink
            // background marks text that differs from the option's formatted value; for example,
            // DoubleValue 1.5 with 3 decimals expects "1.500". GenericValueChanged or
            // SetOptionValueOnControl restores the colour.
            if (NUD.Text != Expected) { NUD.BackColor = Color.LightPink; }
        }

        private void B_Click(object sender, EventArgs e)
        {
            TextBox Box = (sender as Button).Tag as TextBox;           
            ModularOption Opt = Box.Tag as ModularOption;
            ModularOptionAppearanceOptions Appearance = GetAppearance(Opt.Name);
            using (MassSelectionForm ms = new MassSelectionForm(FindForm(),WorkingProject, Appearance.NumMassesMin, Appearance.NumMassesMax))
            {
                ms.SetSelectedMasses(Box.Text);
                ms.ShowDialog(FindForm());
                if (ms.Saved)
                {
                    // Assigning Text fires TextChanged, which writes the new mass list into the
                    // option. Nothing is written when the dialog is not saved.
                    Box.Text = ms.GetSelectedMassesAsString();
                }
            }
        }

        private void GB_Click(object sender, EventArgs e)
        {
            Action A=(sender as Button).Tag as Action;
            // The edit event is raised after every click, whether or not the action changed
            // anything.
            A();
            OnWasEdited();
        }

        private Color _DefaultNUDBackColour = Color.Black;
        private Color DefaultNUDBackColour
        {
            get {
                // Black serves as the "not yet measured" marker. The default colour is read once
                // from a throwaway NumericUpDown and cached. If that default were itself Black, a
                // control would be created on every read.
                if (_DefaultNUDBackColour != Color.Black) { return _DefaultNUDBackColour; }
                using (NumericUpDown NUD = new NumericUpDown())
                {
                    _DefaultNUDBackColour = NUD.BackColor;
                }
                return _DefaultNUDBackColour;
            }
        }

        /// <summary>
        /// Handles changes made in the UI so they can be written back to the option later.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GenericValueChanged(object sender, EventArgs e)
        {
            Control C = sender as Control;
            if (C == null) { return; }

            ModularOption Opt = C.Tag as ModularOption;
            if (Opt == null) { return; }

            bool Changed = false;
            if (sender is NumericUpDown)
            {
                NumericUpDown N = sender as NumericUpDown;
                Changed = Opt.Set(N.Value);
                if (Changed) { N.BackColor=DefaultNUDBackColour; }
            }
            else if (sender is ComboBox)
            {
                ComboBox Cmb = sender as ComboBox;
                Changed = Opt.Set(Cmb.Text);
            }
            else if (sender is TextBox)
            {
                TextBox Txt = sender as TextBox;
                Changed = Opt.Set(Txt.Text);
            }
            else if (sender is CheckBox)
            {
                CheckBox Chk = sender as CheckBox;
                Changed = Opt.Set(Chk.Checked);
            }
            else if (sender is TrackBar)
            {
                TrackBar Trk = sender as TrackBar;
                // The int is divided by a double, so the result keeps its fraction; for example,
                // 25000 gives 0.25.
                if (Opt.TypeOfOption == ModularOptionType.Double) { Changed = Opt.Set(Trk.Value / TrackBarPrecisionFactor); }
                else if (Opt.TypeOfOption == ModularOptionType.Integer) { Changed = Opt.Set(Trk.Value); }
            }

            if (Changed)
            {
                ModularOptionAppearanceOptions Look = GetAppearance(Opt.Name);
                // This runs only when Set reports a real change, not on every keystroke that
                // leaves the value unchanged.
                if (Look != null && Look.CodeToRunOnChange != null)
                {
                    Look.CodeToRunOnChange();
                }
            }

            // The flag only latches true here. Only InitControl and UndoChanges clear it.
            AnyValueChanged = AnyValueChanged || Changed;
            if (Changed) { OnWasEdited(); }
        }


        /// <summary>
        /// Updates settings that depend on other settings in this editor, and the sum edited flag.
        /// </summary>
        public void UpdateGUI()
        {
            toolStripButton2.Enabled = AnyValueChanged;

            //Deal with values set to null that want to display as zero.
            UpdateControlsFromOptions();

            //Refresh the table width.
            SetTableWidth(this, toolStripButton3.Checked);

            foreach (ModularOptionDependencyTrigger Trigger in Triggers)
            {
                //Find the option that triggers this behaviour
                ModularOption Opt=FindOption(this, Trigger.NameAsLower);
                // Unknown option or control names throw here. Because InitControl ends with
                // UpdateGUI, a misconfigured trigger fails as soon as the panel is built.
                if (Opt == null) { throw new Exception("Error in ModularOptionsPanel config. Unknown triggering ModularOption."); }

                // A match enables ControlsToEnable and disables ControlsToDisable, and a non-match
                // does the reverse. When several triggers name one control, the last trigger in
                // the list decides.
                bool ShouldEnable = Trigger.Matches(Opt);

                //Enable or disable controls according to the rules.
                foreach (string ControlName in Trigger.ControlsToEnable)
                {
                    Control Ctrl = FindControl(this, ControlName.ToLowerInvariant());
                    if (Ctrl == null) { throw new Exception("Error in ModularOptionsPanel config. Unknown control for option name."); }

                    Ctrl.Enabled = ShouldEnable;
                }
                foreach (string ControlName in Trigger.ControlsToDisable)
                {
                    Control Ctrl = FindControl(this, ControlName.ToLowerInvariant());
                    if (Ctrl == null) { throw new Exception("Error in ModularOptionsPanel config. Unknown control for option name."); }

                    Ctrl.Enabled = !ShouldEnable;
                }
            }
    }

        int RowHeight = 0;
        int CellPadding = 6;


        /// <summary>
        /// Removes the help text column from all tables.
        /// </summary>
        /// <param name="TargetControl"></param>
        /// <param name="ShowHelpColumn"></param>
        private void SetTableWidth(Control TargetControl, bool ShowHelpColumn)
        {
            if (TargetControl is TableLayoutPanel)
            {
                TableLayoutPanel Tbl = TargetControl as TableLayoutPanel;
                Tbl.SuspendLayout();

                //measure our children again and make the width fit.
                int StackedColumnsWidth = 0;
                Tbl.ColumnStyles.Clear();
                for (int i = 0; i < Tbl.ColumnCount; i++)
                {
                    //find the looongest column.
                    int LongestWidth = 0;
                    for (int j = 0; j < Tbl.RowCount; j++)
                    {
                        Control C = Tbl.GetControlFromPosition(i, j);
                        if (C != null && C.Width > LongestWidth) { LongestWidth = C.Width; }
                    }

                    Tbl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, LongestWidth + CellPadding));

                    //skip help column.
                    if (!((i >= 3) & !ShowHelpColumn)) //if column is help and hiding
                    {
                        StackedColumnsWidth += LongestWidth + CellPadding;
                    }
                }
                
                Tbl.Width = StackedColumnsWidth;

                Tbl.ResumeLayout();
                if (Tbl.Parent is GroupBox)
                {
                    GroupBox Grp = Tbl.Parent as GroupBox;
                    // The group box is refitted whenever the table width changes, for example when
                    // help is toggled.
                    Grp.Width = Tbl.Width + Grp.Padding.Horizontal;
                }
            }
            else
            {
                foreach (Control C in TargetControl.Controls)
                {
                    SetTableWidth(C, ShowHelpColumn);
                }
            }
        }

        /// <summary>
        /// Finds if we know about an option appearance (name specific).
        /// </summary>
        /// <param name="OptionName"></param>
        /// <returns></returns>
        private ModularOptionAppearanceOptions GetAppearance(string OptionName)
        {
            if (Appearances == null) { return new ModularOptionAppearanceOptions(OptionName); }
            string OptionNameAsLower = OptionName.ToLowerInvariant();
            for (int i = 0; i < Appearances.Count; i++)
            {
                if (Appearances[i].NameAsLower == OptionNameAsLower) { return Appearances[i]; }
            }
            // This default is built fresh on every call and never stored, so changes made to it
            // are lost.
            return new ModularOptionAppearanceOptions(OptionName); //return the default which will use the actual name.
        }

        /// <summary>
        /// Finds a modular option based on its optionname and the list of managed options.
        /// </summary>
        /// <param name="Options"></param>
        /// <param name="OptionName"></param>
        /// <returns></returns>
        private ModularOption GetOption(List<ModularOption> Options, string OptionName)
        {
            if (Options == null) { return null; }
            string OptionNameAsLower = OptionName.ToLowerInvariant();
            for (int i = 0; i < Options.Count; i++)
            {
                // The match is case-insensitive, and with duplicate names the first one wins.
                if (Options[i].NameAsLower == OptionNameAsLower) { return Options[i]; }
            }
            return null;
        }

        private void toolStripButton3_CheckStateChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            UndoChanges();
        }

        public void UndoChanges()
        {
            // Controls are reset from the backup clones, and their change handlers write those
            // values back into the live options through Set. That is what restores the options.
            // Those handlers set AnyValueChanged, so it must be cleared after this call, not
            // before; otherwise Undo would stay enabled.
            UndoChangesToControl(this);
            AnyValueChanged = false;
            OnWasEdited();
        }

        /// <summary>
        /// Set an option value without generating an event.
        /// </summary>
        /// <param name="TargetControl"></param>
        /// <param name="TheOption"></param>
        private void SetOptionValueOnControl(Control TargetControl, ModularOption TheOption)
        {
            // Text boxes show the option through Get with the appearance's decimal places, so
            // numeric text follows NumDecimalPlaces.
            if (TargetControl is TextBox) {
                (TargetControl as TextBox).Text = TheOption.Get(GetAppearance(TheOption.Name).NumDecimalPlaces);
            }
            if (TargetControl is ComboBox) {
                (TargetControl as ComboBox).Text = TheOption.Get();
            }
            if (TargetControl is NumericUpDown)
            {
                NumericUpDown NUD = TargetControl as NumericUpDown;
                if (TheOption.TypeOfOption == ModularOptionType.Double) { NUD.Value = (decimal)TheOption.DoubleValue; }
                else if (TheOption.TypeOfOption == ModularOptionType.Integer) { NUD.Value = (decimal)TheOption.IntegerValue; }

                NUD.BackColor = DefaultNUDBackColour;
            }
            if (TargetControl is CheckBox) {
                (TargetControl as CheckBox).Checked = TheOption.BooleanValue;
            }
            if (TargetControl is TrackBar)
            {
                TrackBar Trk = TargetControl as TrackBar;
                if (TheOption.TypeOfOption == ModularOptionType.Double) { Trk.Value = (int)(TheOption.DoubleValue * TrackBarPrecisionFactor); }
                else if (TheOption.TypeOfOption == ModularOptionType.Integer) { Trk.Value=TheOption.IntegerValue; }
            }
        }

        /// <summary>
        /// Given a parent control, enumerate all options on it and set them from configs provided.
        /// </summary>
        private void UndoChangesToControl(Control TargetControl)
        {
            if (TargetControl.Tag != null && TargetControl.Tag is ModularOption)
            {
                ModularOption Opt = (ModularOption)TargetControl.Tag;
                //find the same named option in our backup
                ModularOption FoundOption = null;
                // Backup entries are matched by lowercase name, and the first hit is used.
                // Controls with no backup entry keep their current value.
                for (int i = 0; i < OptionsBackupForUndo.Count; i++)
                {
                    if (OptionsBackupForUndo[i].NameAsLower == Opt.NameAsLower)
                    {
                        FoundOption = OptionsBackupForUndo[i]; break;
                    }
                }
                if (FoundOption != null) { SetOptionValueOnControl(TargetControl, FoundOption); } //do it
            }

            foreach (Control C in TargetControl.Controls)
            {
                UndoChangesToControl(C);
            }
        }

        /// <summary>
        /// Updates the GUI to reflect the latest value in the settings system (cache).
        /// </summary>
        public void UpdateControlsFromOptions()
        {
            UpdateControlFromOption(this);
        }

        /// <summary>
        /// Given a parent control, enumerate all options on it and set them from the cache.
        /// </summary>
        public void UpdateControlFromOption(Control TargetControl)
        {
            if (TargetControl.Tag != null && TargetControl.Tag is ModularOption)
            {
                ModularOption Opt = (ModularOption)TargetControl.Tag;
                if (Opt != null) { SetOptionValueOnControl(TargetControl, Opt); }
            }

            foreach (Control C in TargetControl.Controls)
            {
                UpdateControlFromOption(C);
            }
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        /// <summary>
        /// Recursively searches for a control for an option name with the right tag.
        /// </summary>
        /// <param name="TargetControl"></param>
        /// <param name="OptionName"></param>
        /// <returns></returns>
        public Control FindControl(Control TargetControl, string OptionName)
        {
            // The match is case-insensitive and depth-first, and the first hit wins. Wrapper
            // panels carry no Tag, so for mass-list and generic-button rows this returns the
            // TextBox inside. A trigger naming such an option therefore toggles only the box, not
            // its button.
            if (TargetControl.Tag != null && TargetControl.Tag is ModularOption && ((ModularOption)TargetControl.Tag).NameAsLower == OptionName.ToLowerInvariant())
            {
                return TargetControl;
            }
            foreach (Control C in TargetControl.Controls)
            {
                Control Returned=FindControl(C, OptionName);
                if (Returned != null) { return Returned; }
            }
            return null;
        }
        
        /// <summary>
        /// Recursively searches for an option with an option name.
        /// </summary>
        /// <param name="TargetControl"></param>
        /// <param name="OptionName"></param>
        /// <returns></returns>
        public ModularOption FindOption(Control TargetControl, string OptionName)
        {
            if (TargetControl.Tag != null && TargetControl.Tag is ModularOption)
            {
                ModularOption Opt = (ModularOption)TargetControl.Tag;
                if (Opt.NameAsLower == OptionName.ToLowerInvariant())
                {
                    return Opt;
                }
            }
            foreach (Control C in TargetControl.Controls)
            {
                ModularOption Returned = FindOption(C, OptionName);
                if (Returned != null) { return Returned; }
            }
            return null;
        }

        bool AnyValueChanged = false;
        
        /// <summary>
        /// Sets the tooltip on a control provided its option name.
        /// </summary>
        /// <param name="OptionName"></param>
        /// <param name="NewToolTip"></param>
        public void SetToolTipOnControl(string OptionName, string NewToolTip)
        {
            // The name is matched case-insensitively. An unknown name is ignored rather than
            // reported.
            Control C=FindControl(this, OptionName);
            if (C != null)
            {
                toolTip1.SetToolTip(C, NewToolTip);
            }
        }

        /// <summary>
        /// toolTip1 is created with this container, so disposing components also disposes the
        /// tooltip.
        /// </summary>
        private IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator1;
        private Panel panel1;
        private ToolTip toolTip1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel1 is added before toolStrip1. Docking is laid out from the last-added control
        /// backwards, so the bottom toolstrip takes its strip first and the Fill panel gets the
        /// rest. Swapping the order lets the panel cover the toolstrip.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolStrip1 = new ToolStrip();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButton3 = new ToolStripButton();
            this.panel1 = new Panel();
            this.toolTip1 = new ToolTip(this.components);
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = DockStyle.Bottom;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripButton2,
            this.toolStripSeparator1,
            this.toolStripButton3});
            this.toolStrip1.Location = new Point(0, 111);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(312, 39);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.AutoToolTip = false;
            this.toolStripButton2.Image = LorsaNor_Icons_v1.ActionUndo_32;
            this.toolStripButton2.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new Size(72, 36);
            this.toolStripButton2.Text = "Undo";
            this.toolStripButton2.Click += new EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 39);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.AutoToolTip = false;
            this.toolStripButton3.CheckOnClick = true;
            this.toolStripButton3.Image = LorsaNor_Icons_v1.Help_32;
            this.toolStripButton3.ImageScaling = ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new Size(100, 36);
            this.toolStripButton3.Text = "Show Help";
            this.toolStripButton3.CheckStateChanged += new EventHandler(this.toolStripButton3_CheckStateChanged);
            this.toolStripButton3.Click += new EventHandler(this.toolStripButton3_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.AutoSize = true;
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new Padding(6);
            this.panel1.Size = new Size(312, 111);
            this.panel1.TabIndex = 1;
            // 
            // ModularOptionsPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Margin = new Padding(0);
            this.Name = "ModularOptionsPanel";
            this.Size = new Size(312, 150);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
