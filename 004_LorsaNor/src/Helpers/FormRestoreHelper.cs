/*
 * Saves and reapplies a Windows Forms window's layout, and draws numbers with raised exponents
 * through guarded GDI+ calls. FormRestoreHelper records a form's bounds, window state, list-view
 * settings, splitter positions and selected tabs. It walks the control tree and keys each entry by
 * a parent-chain path string, so a later restore can find the same control by name. LoadControl
 * hides a form's top-level children while a restore runs and shows them again afterwards.
 * GDIHelper lays out a mantissa stacked on the left with a smaller exponent at its upper right.
 * Its drawing wrappers skip any call whose coordinates are non-finite, beyond ±2^30, or outside
 * the clip bounds.
 */
using BrightIdeasSoftware;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNor.Helpers
{
    /// <summary>
    /// Holds one form's saved layout in public fields and matches it to a live form by name and
    /// type. A caller saves with SaveFormAppearance and later reapplies with RestoreFormAppearance.
    /// </summary>
    [Serializable]
    public class FormRestoreHelper
    {

        public string FormName;
        public string FormTypeFullName;
        public Point Location;
        public Size Size;
        /// <summary>
        /// Defaults to Maximized, so a helper that has never saved opens its form maximized.
        /// </summary>
        public FormWindowState State = FormWindowState.Maximized;
        /// <summary>
        /// These three flags are always true here and each one gates one branch of
        /// IterateControlsAndRestoreAppropriateControls.
        /// </summary>
        bool RestoreTabControl = true;
        bool RestoreOblectListViews = true;
        bool RestoreSplitterDistance = true;
        public CustomFormSaveFields CustomFields = new CustomFormSaveFields();
        /// <summary>
        /// Each settings list is keyed by the path string from MakeUniqueName. SaveFormAppearance
        /// replaces all four lists with fresh ones on every save.
        /// </summary>
        public List<FastObjectListViewSettingsSave> ThisFormFastListSettings = new List<FastObjectListViewSettingsSave>();
        public List<ObjectListViewSettingsSave> ThisFormListSettings = new List<ObjectListViewSettingsSave>();
        public List<SplitContainerSettingsSave> ThisFormSplitterSettings = new List<SplitContainerSettingsSave>();
        public List<TabControlSettingsSave> ThisFormTabSettings = new List<TabControlSettingsSave>();

        public FormRestoreHelper()
        {
        }

        /// <summary>
        /// Records the form's identity and applies the current state at once. Location and Size are
        /// still empty here, so only the Maximized default and the splitter configuration take
        /// effect. The settings lists are empty, so no saved values are restored.
        /// </summary>
        public FormRestoreHelper(Form SourceForm)
        {
            FormName = SourceForm.Name;
            FormTypeFullName = SourceForm.GetType().FullName;
            RestoreFormAppearance(SourceForm);
        }

        /// <summary>
        /// Both the form's Name and its full runtime type name must be equal. Two instances of the
        /// same form class with the same Name therefore share one saved entry.
        /// </summary>
        public bool Matches(Form aForm)
        {
            if (FormName == aForm.Name & aForm.GetType().FullName == FormTypeFullName)
                return true;
            return false;
        }

        public string GetCustomField(string Name)
        {
            // Recreates the container when CustomFields is null, so reads and writes never run
            // against a null reference.
            if (CustomFields == null)
                CustomFields = new CustomFormSaveFields();
            return CustomFields.Get(Name);
        }

        public void SetCustomField(string Name, string Value)
        {
            if (CustomFields == null)
                CustomFields = new CustomFormSaveFields();
            CustomFields.Set(Name, Value);
        }

        /// <summary>
        /// Records a new selected index for one tab control without a full save. An existing entry
        /// with the same path is updated in place; otherwise a new entry is appended.
        /// </summary>
        public void ModifyLastTab(TabControl TheControl, int NewLastIndex)
        {
            // Uses the same path key as save and restore, so the entry is found again on the next
            // restore.
            string myName = MakeUniqueName(TheControl);

            // See if there is already a match in our list of pages and update it
            foreach (TabControlSettingsSave p in ThisFormTabSettings)
            {
                if (p.Name == myName)
                {
                    p.SelectedTabIndex = NewLastIndex;
                    return;
                }
            }

            // No match, so add it to the list
            var Holder = new TabControlSettingsSave();
            Holder.Name = myName;
            Holder.SelectedTabIndex = NewLastIndex;
            foreach (TabControlSettingsSave p in ThisFormTabSettings)
            {
                if (p.Name == Holder.Name)
                    throw new Exception("Non-unique tab panel name in form. Tab panel name: " + Holder.Name);
            }
            ThisFormTabSettings.Add(Holder);
        }

        #region "Form State"
        public void RestoreFormAppearance(Form TheForm)
        {
            // Hides the form's direct children before bounds and state change. LoadingFormEnd
            // shows them again at the end of TheForm_FinishRestoringControls.
            LoadControl.LoadingFormStart(TheForm);

            // Point.Empty is (0,0), so a form saved at exactly the top-left corner keeps its
            // designer location.
            if (Location != Point.Empty)
            {
                try
                {
                    TheForm.Location = Location;
                }
                catch
                {
                    // Sometimes this fails due to location beyond bounds of virtual screen space.
                    // In that case, set it to zero location
                    TheForm.Location = new Point(0, 0);
                }
            }
            // Size.Empty means nothing has been saved yet. In that case the form keeps its
            // designer size.
            if (Size != Size.Empty)
            {
                try
                {
                    TheForm.Size = Size;
                }
                catch
                {
                    // Sometimes this fails due to weird size.
                    TheForm.Size = TheForm.MinimumSize;
                }
            }

            // Make sure we can actually see the window
            if (!OnScreen(TheForm))
                TheForm.Location = new Point(0, 0);

            TheForm.WindowState = State;          // Do this after setting size or height, so the form remembers the restore point
            if (TheForm.WindowState == FormWindowState.Minimized)                    // But never come back minimized
                TheForm.WindowState = FormWindowState.Normal;

            // Calls the finishing step directly with the form as sender. Its signature matches an
            // event handler, and it casts the sender back to Form.
            TheForm_FinishRestoringControls(TheForm, EventArgs.Empty);
        }

        private void TheForm_FinishRestoringControls(object sender, EventArgs e)
        {

            // The cast gives null for a sender that is not a Form, and the iteration below then
            // throws.
            Form f = sender as Form;
            IterateControlsAndRestoreAppropriateControls(f);
            LoadControl.LoadingFormEnd(f);
        }

        /// <summary>
        /// Recursive depth-first walk over the whole control tree. Types are matched exactly with
        /// GetType(), so subclasses of the listed controls fall through and only their children are
        /// visited. For each matched type, the first saved entry whose path equals the control's
        /// path is applied.
        /// </summary>
        public void IterateControlsAndRestoreAppropriateControls(Control ParentControl)
        {
            if (ParentControl == null)
                throw new Exception("Parent control was null.");

            // This list type has no saved settings. The save walk also skips it, because its exact
            // type differs from ObjectListView, so only the override configuration is applied.
            if (ParentControl.GetType() == typeof(ObjectListViewWithTracker))
            {
                OLVTableHelper.ConfigureOLVOverride(ParentControl as ObjectListView);        // On restore, do just config
            }
            else if (ParentControl.GetType() == typeof(FastObjectListView) & ThisFormFastListSettings != null & RestoreOblectListViews)
            {
                var TheControl = ParentControl as FastObjectListView;
                // Defaults are applied first, then any saved settings, then the override
                // configuration. Later steps win wherever they touch the same setting.
                ConfigureOLVDefault(TheControl);
                foreach (FastObjectListViewSettingsSave p in ThisFormFastListSettings)
                {
                    if (MakeUniqueName(TheControl) == p.Name)
                    {
                        OLVTableHelper.Restore(TheControl, p.Settings);
                        break;
                    }
                }
                OLVTableHelper.ConfigureOLVOverride(TheControl);
            }
            else if (ParentControl.GetType() == typeof(ObjectListView) & ThisFormListSettings != null & RestoreOblectListViews)
            {
                var TheControl = ParentControl as ObjectListView;
                ConfigureOLVDefault(TheControl);
                foreach (ObjectListViewSettingsSave p in ThisFormListSettings)
                {
                    if (MakeUniqueName(TheControl) == p.Name)
                    {
                        OLVTableHelper.Restore(TheControl, p.Settings);
                        break;
                    }
                }
                OLVTableHelper.ConfigureOLVOverride(TheControl);
            }
            else if (ParentControl.GetType() == typeof(SplitContainer) & ThisFormSplitterSettings != null & RestoreSplitterDistance)
            {
                var TheControl = (SplitContainer)ParentControl;
                // Runs for every SplitContainer whether or not a saved entry exists. The splitter
                // width, colour and panel minimums that RestoreSplitter clamps against are set
                // here.
                ConfigureSplitter(TheControl);
                foreach (SplitContainerSettingsSave p in ThisFormSplitterSettings)
                {
                    if (MakeUniqueName(TheControl) == p.Name)
                    {
                        RestoreSplitter(TheControl, p.SplitterDistancePercentage);
                        // Collapse flags are applied after the distance, so the distance is
                        // computed while both panels are still laid out.
                        TheControl.Panel1Collapsed = p.Panel1Collapsed;
                        TheControl.Panel2Collapsed = p.Panel2Collapsed;
                        break;
                    }
                }
            }
            else if (ParentControl.GetType() == typeof(TabControl) & ThisFormTabSettings != null & RestoreTabControl)
            {
                var TheControl = (TabControl)ParentControl;
                foreach (TabControlSettingsSave p in ThisFormTabSettings)
                {
                    if (MakeUniqueName(TheControl) == p.Name)
                    {
                        RestoreTabPage(TheControl, p.SelectedTabIndex);
                        break;
                    }
                }
            }
            else if (ParentControl.GetType() == typeof(EnhancedTabControl) & ThisFormTabSettings != null & RestoreTabControl)
            {
                var TheControl = (EnhancedTabControl)ParentControl;
                foreach (TabControlSettingsSave p in ThisFormTabSettings)
                {
                    if (MakeUniqueName(TheControl) == p.Name)
                    {
                        RestoreTabPage(TheControl, p.SelectedTabIndex);
                        break;
                    }
                }
            }

            // Children are visited after their parent is handled. Controls inside a restored list
            // view, splitter or tab control are therefore restored as well.
            foreach (Control cControl in ParentControl.Controls)
                IterateControlsAndRestoreAppropriateControls(cControl);
        }

        /// <summary>
        /// When the form is maximized, the bounds are taken from RestoreBounds. A later restore
        /// then sets normal-size bounds first and maximizes over them, so un-maximizing returns to
        /// the saved size.
        /// </summary>
        public void SaveFormAppearance(Form TheForm)
        {
            Location = TheForm.Location;
            Size = TheForm.Size;
            State = TheForm.WindowState;
            if (TheForm.WindowState == FormWindowState.Maximized)
            {
                Location = TheForm.RestoreBounds.Location;
                Size = TheForm.RestoreBounds.Size;
            }
            // Replacing the lists makes each save a full snapshot, and controls that no longer
            // exist drop out. It also starts the duplicate checks in the walk from empty.
            ThisFormListSettings = new List<ObjectListViewSettingsSave>();
            ThisFormFastListSettings = new List<FastObjectListViewSettingsSave>();
            ThisFormSplitterSettings = new List<SplitContainerSettingsSave>();
            ThisFormTabSettings = new List<TabControlSettingsSave>();
            IterateControlsAndSaveAppropriateControls(TheForm);  // This upadtes our settings structures
        }

        /// <summary>
        /// Mirror of the restore walk that builds one entry per matched control. Any two entries of
        /// the same kind with the same path throw. Because the path includes every ancestor's name,
        /// that only happens when siblings under one parent share a Name.
        /// </summary>
        public void IterateControlsAndSaveAppropriateControls(Control ParentControl)
        {
            if (ParentControl.GetType() == typeof(FastObjectListView))
            {
                var TheControl = ParentControl as FastObjectListView;
                // A Tag equal to this exact string excludes the table from saving. The cast throws
                // for a non-string Tag other than null.
                if ((string)TheControl.Tag == "DO_NOT_AUTO_SAVE")
                    return;
                // Tables still carrying this exact name are never saved. The ObjectListView branch
                // does the same with its own name.
                if (TheControl.Name == "fastObjectListView1")
                    return;
                var Holder = new FastObjectListViewSettingsSave();
                Holder.Name = MakeUniqueName(ParentControl);
                Holder.Settings = OLVTableHelper.Save(TheControl);

                // Make sure we aren't storing multiple settings for the same table
                foreach (FastObjectListViewSettingsSave p in ThisFormFastListSettings)
                {
                    if (p.Name == Holder.Name)
                        throw new Exception("Non-unique FOLV table in form. Table name: " + TheControl.Name);
                }
                ThisFormFastListSettings.Add(Holder);
            }
            else if (ParentControl.GetType() == typeof(ObjectListView))
            {
                var TheControl = ParentControl as ObjectListView;
                if ((string)TheControl.Tag == "DO_NOT_AUTO_SAVE")
                    return;
                if (TheControl.Name == "objectListView1")
                    return;
                var Holder = new ObjectListViewSettingsSave();
                Holder.Name = MakeUniqueName(ParentControl);
                Holder.Settings = OLVTableHelper.Save(TheControl);

                // Make sure we aren't storing multiple settings for the same table
                foreach (ObjectListViewSettingsSave p in ThisFormListSettings)
                {
                    if (p.Name == Holder.Name)
                        throw new Exception("Non-unique OLV table in form. Table name: " + TheControl.Name);
                }
                ThisFormListSettings.Add(Holder);
            }
            else if (ParentControl.GetType() == typeof(SplitContainer))
            {
                var TheControl = (SplitContainer)ParentControl;
                var Holder = new SplitContainerSettingsSave();
                Holder.Name = MakeUniqueName(ParentControl);
                Holder.Panel1Collapsed = TheControl.Panel1Collapsed;
                Holder.Panel2Collapsed = TheControl.Panel2Collapsed;
                // Horizontal orientation stacks the panels vertically, so height is the span.
                // Vertical places them side by side, so width is used.
                int TotalSize = TheControl.Height;
                if (TheControl.Orientation == Orientation.Vertical)
                    TotalSize = TheControl.Width;
                // Stored as a percentage so the split scales with the form. For example, a
                // distance of 150 in a 600-pixel-wide vertical container gives 25.
                Holder.SplitterDistancePercentage = (float)TheControl.SplitterDistance / (float)TotalSize * 100;
                // A result outside 0–100 is stored as 50. A zero span divides to infinity or NaN;
                // infinity is caught here, while NaN fails both comparisons and is stored.
                // RestoreSplitter then maps NaN back to 50.
                if (Holder.SplitterDistancePercentage > 100 | Holder.SplitterDistancePercentage < 0)
                    Holder.SplitterDistancePercentage = 50;
                foreach (SplitContainerSettingsSave p in ThisFormSplitterSettings)
                {
                    if (p.Name == Holder.Name)
                        throw new Exception("Non-unique splitter panel name in form. Panel name: " + Holder.Name);
                }
                ThisFormSplitterSettings.Add(Holder);
            }
            else if (ParentControl.GetType() == typeof(TabControl))
            {
                var TheControl = (TabControl)ParentControl;
                var Holder = new TabControlSettingsSave();
                Holder.Name = MakeUniqueName(ParentControl);
                Holder.SelectedTabIndex = TheControl.SelectedIndex;
                foreach (TabControlSettingsSave p in ThisFormTabSettings)
                {
                    if (p.Name == Holder.Name)
                        throw new Exception("Non-unique tab panel name in form. Tab panel name: " + Holder.Name);
                }
                ThisFormTabSettings.Add(Holder);
            }
            // Checked independently of the chain above. Both tab control types share
            // ThisFormTabSettings, so their entries must all have distinct paths.
            if (ParentControl.GetType() == typeof(EnhancedTabControl))
            {
                var TheControl = (EnhancedTabControl)ParentControl;
                var Holder = new TabControlSettingsSave();
                Holder.Name = MakeUniqueName(ParentControl);
                Holder.SelectedTabIndex = TheControl.SelectedIndex;
                foreach (TabControlSettingsSave p in ThisFormTabSettings)
                {
                    if (p.Name == Holder.Name)
                        throw new Exception("Non-unique tab panel name in form. Tab panel name: " + Holder.Name);
                }
                ThisFormTabSettings.Add(Holder);
            }
            // Recurses after handling this control. Nested splitters and tab controls inside a
            // saved control are recorded as well.
            foreach (Control cControl in ParentControl.Controls)
                IterateControlsAndSaveAppropriateControls(cControl);
        }
        #endregion

        #region "Helpers"
        /// <summary>
        /// Returns true if the form's desktop bounds touch any monitor's working area, even by a
        /// sliver. Only a form wholly off every screen counts as off-screen.
        /// </summary>
        internal bool OnScreen(Form TheForm)
        {
            foreach (Screen s in Screen.AllScreens)
            {
                if (s.WorkingArea.IntersectsWith(TheForm.DesktopBounds))
                    return true;
            }
            return false;
        }

        void RestoreTabPage(TabControl TP, int LastIndex)
        {
            // An index saved when the control had more tabs than it has now is ignored, and the
            // current selection is kept.
            if (LastIndex > TP.TabCount - 1)
                return;

            TP.SelectedIndex = LastIndex;
            TP.Refresh();
        }

        void ConfigureOLVDefault(ObjectListView OLV)
        {
        }

        /// <summary>
        /// Gives every splitter a uniform look. It also sets the panel minimums that
        /// RestoreSplitter later reads as bounds.
        /// </summary>
        void ConfigureSplitter(SplitContainer Container)
        {
            try
            {
                Container.SplitterWidth = 6;
                Container.BackColor = SystemColors.ControlLight;
                Container.FixedPanel = FixedPanel.None;

                // We need to know this for the restore so that we can safely restore the splitter distance
                // By being careful about it, this is where the panels can get their min sizes assigned.
                Container.Panel1MinSize = 0;
                Container.Panel2MinSize = 0;
                // A 10-pixel minimum is set only when the span along the split exceeds 50 pixels,
                // so small containers keep a 0 minimum.
                if (Container.Orientation == Orientation.Vertical && Container.Width > 50)
                {
                    Container.Panel1MinSize = 10;
                    Container.Panel2MinSize = 10;
                }
                else if (Container.Orientation == Orientation.Horizontal && Container.Height > 50)
                {
                    Container.Panel1MinSize = 10;
                    Container.Panel2MinSize = 10;
                }
            }
            catch
            {
                // This didn't work for some reason. This container was probably not visible on the form when we tried to size it.
            }
        }

        /// <summary>
        /// Converts a saved percentage back to pixels and clamps it between the two panel minimums.
        /// For example, 25% of an 800-pixel-wide container gives 200. With minimums of 10 and 10,
        /// the range is 10 to 790, so 200 is used unchanged.
        /// </summary>
        void RestoreSplitter(SplitContainer Container, float LastSplitterPercentage)
        {
            // Non-finite, zero, negative or over-100 values become 50, which centres the splitter.
            if (float.IsNaN(LastSplitterPercentage) | float.IsInfinity(LastSplitterPercentage) | LastSplitterPercentage <=0 | LastSplitterPercentage>100)
                LastSplitterPercentage = 50;

            // First we find out if it is too big to work
            int TotalSize = Container.Height;
            if (Container.Orientation == Orientation.Vertical)
                TotalSize = Container.Width;

            // A span of 0 or 1 pixels skips the restore, as in a container that has not been laid
            // out yet.
            if (TotalSize > 1)
            {
                // Get the minimums for the panels in the container
                int MinPanel1Size = Container.Panel1MinSize;
                int MinPanel2Size = Container.Panel2MinSize;

                // we can accomodate both mins, or we did not reset the panel min settings, so this guy does not need the restore
                int MaxSplitterSize = TotalSize - MinPanel2Size;
                // When the two minimums cannot both fit, the distance is left untouched instead of
                // being forced into an invalid range.
                if (MaxSplitterSize < MinPanel1Size)
                    return;

                // It is possible that some controls cannot be resized, so protect against absurd resize attempts here
                int SplitterSize = (int)((LastSplitterPercentage / 100) * TotalSize);
                if (SplitterSize < MinPanel1Size)
                    SplitterSize = MinPanel1Size;
                if (SplitterSize > MaxSplitterSize)
                    SplitterSize = MaxSplitterSize;

                if (SplitterSize < 0)
                    return;

                Container.SplitterDistance = SplitterSize;
            }
        }

        /// <summary>
        /// Builds the path by joining every ancestor's Name with ":::", from the top-level form
        /// down. For example, a tab control "tabs" in splitter "split1" on form "MainForm" becomes
        /// "MainForm:::split1:::tabs". Renaming any ancestor changes the key and orphans the saved
        /// entry.
        /// </summary>
        private string MakeUniqueName(Control Target)
        {
            // We need to make a unique name in case two different controls have the same name (i.e. two tab pages cnanot have same name)
            // The parent, when unique, is an easy way to make this work
            if (Target.Parent != null)
                return MakeUniqueName(Target.Parent) + ":::" + Target.Name;
            return Target.Name;
        }
        #endregion
    }

    /// <summary>
    /// Hides a form's direct children during a restore and shows them again afterwards. Only the
    /// top level is touched, because hiding a parent also hides its descendants.
    /// </summary>
    public static class LoadControl
    {
        public static void LoadingFormStart(Form TheForm)
        {
            foreach (Control c in TheForm.Controls)
                c.Visible = false;

            // Repaints at once so the hidden state shows before the restore work starts.
            TheForm.Refresh();
        }

        public static void LoadingFormEnd(Form TheForm)
        {
            // Every direct child is made visible, including one that was hidden before
            // LoadingFormStart ran. Exceptions from setting Visible are swallowed so the remaining
            // children are still shown.
            foreach (Control c in TheForm.Controls)
            {
                try
                {
                    c.Visible = true;
                }
                catch
                {
                }
            }
        }


    }

    public static class GDIHelper
    {

        #region "Exponent Rendering"
        /// <summary>
        /// X and Y give the top-left of the whole label. Each mantissa line and the exponent are
        /// drawn at offsets computed by ExponentLabelLayout. Parts is split the same way as in the
        /// layout, so Parts[I] matches MantissaRecs[I].
        /// </summary>
        public static void DrawStringExponent(Graphics g, string Mantissa, string Exponent, Font StringFont, Brush StringBrush, int X, int Y)
        {
            // These are relative to the top left of the exponent label, like X and Y
            List<Rectangle> MantissaRecs;
            Rectangle ExponentRec;
            ExponentLabelLayout(g, Mantissa, Exponent, StringFont, out MantissaRecs, out ExponentRec);

            var Parts = GetMantissaParts(Mantissa);
            for (int I = 0; I < Parts.Length; I++)
                g.DrawString(Parts[I], StringFont, StringBrush, new Point(X + MantissaRecs[I].X, Y + MantissaRecs[I].Y));

            Font EF = ExponentFont(StringFont);
            g.DrawString(Exponent, EF, StringBrush, new Point(X + ExponentRec.X, Y + ExponentRec.Y));
        }

        /// <summary>
        /// The layout is shifted so its bounding box starts at (0,0). The union therefore has
        /// location (0,0) and the label's total width and height.
        /// </summary>
        public static Rectangle MeasureStringExponent(Graphics g, string Mantissa, string Exponent, Font StringFont)
        {
            List<Rectangle> MantissaRecs;
            Rectangle ExponentRec;
            ExponentLabelLayout(g, Mantissa, Exponent, StringFont, out MantissaRecs, out ExponentRec);

            Rectangle Uni = ExponentRec;
            foreach (Rectangle R in MantissaRecs)
                Uni = Rectangle.Union(Uni, R);

            return Uni;
        }

        public static Rectangle ExponentRectangle(Graphics g, string Mantissa, string Exponent, Font StringFont)
        {
            List<Rectangle> MantissaRecs;
            Rectangle ExponentRec;
            ExponentLabelLayout(g, Mantissa, Exponent, StringFont, out MantissaRecs, out ExponentRec);
            return ExponentRec;
        }

        /// <summary>
        /// Splits on Environment.NewLine and drops empty lines, so blank lines in the mantissa take
        /// no space.
        /// </summary>
        private static string[] GetMantissaParts(string Mantissa)
        {
            return Mantissa.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }


        /// <summary>
        /// Stacks mantissa lines right-aligned to the widest line, one pixel apart. The last line
        /// is moved left and down to make room for the exponent, and all rectangles are then
        /// shifted so the bounding box starts at (0,0). The mantissa needs at least one non-empty
        /// line: with none, MantissaRecs is empty and indexing its last element throws.
        /// </summary>
        public static void ExponentLabelLayout(Graphics g, string Mantissa, string Exponent, Font StringFont, out List<Rectangle> MantissaRecs, out Rectangle ExponentRec)
        {
            Font EF = ExponentFont(StringFont);

            MantissaRecs = new List<Rectangle>();
            ExponentRec = Rectangle.Empty;

            string[] Parts = Mantissa.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            List<Size> AllSizes = new List<Size>();

            // We'll stack the mantissa parts on the left, so we need to know how wide it really is, so we can
            // position the exponent into the exponent space
            int MaxWidth = 0;
            foreach (string P in Parts)
            {
                var Size = g.MeasureString(P, StringFont);
                AllSizes.Add(System.Drawing.Size.Round(Size));
                if (Size.Width > MaxWidth)
                    MaxWidth = (int)Size.Width;
            }

            // Left justify the parts of the mantissa, and stack them on the left
            int YHeight = 0;
            foreach (Size S in AllSizes)
            {
                // Right-aligned: each rectangle's left edge is MaxWidth minus its own width.
                Rectangle Rec = new Rectangle(new Point(MaxWidth - S.Width, YHeight), S);
                MantissaRecs.Add(Rec);
                YHeight += S.Height + 1;
            }

            // Now make the exponent label. Raise it up about half it's height if there is more than one line in mantissa
            // and right justify it with the mantissa
            Size ExponentSize = System.Drawing.Size.Round(g.MeasureString(Exponent, EF));
            // The last line moves left by three quarters of the exponent's width. The exponent
            // then overlaps that line's former right edge by the remaining quarter.
            int ExponentSpace = (int)(ExponentSize.Width * 0.75);

            Rectangle R1 = MantissaRecs[MantissaRecs.Count - 1];
            R1.X -= ExponentSpace;  // line up abouve the exponent
            R1.Y += ExponentSize.Height / 4;
            MantissaRecs[MantissaRecs.Count - 1] = R1;

            // Worked example: a single line of 40×20 and an exponent of 16×12 give a space of 12.
            // The line moves to (-12,3) and the exponent to (24,-1). After the shift below, the
            // line sits at (0,4) and the exponent at (36,0) in a 52×24 box.
            ExponentRec = new Rectangle(new Point(R1.Right + ExponentSpace - ExponentSize.Width, R1.Top - ExponentSize.Height / 3), ExponentSize);

            Rectangle BB = ExponentRec;
            foreach (Rectangle R in MantissaRecs)
                BB = Rectangle.Union(BB, R);

            // Subtracting the bounding box origin makes every offset non-negative relative to the
            // label's top-left.
            for (int I = 0; I < MantissaRecs.Count; I++)
            {
                Rectangle R = MantissaRecs[I];
                R.X -= BB.X;
                R.Y -= BB.Y;
                MantissaRecs[I] = R;
            }

            ExponentRec.X -= BB.X;
            ExponentRec.Y -= BB.Y;
        }

        public static Font ExponentFont(Font RegularFont)
        {
            // Same family and style at 60% size. For example, a 10 pt font gives 6 pt.
            return new Font(RegularFont.FontFamily, RegularFont.Size * 0.6f, RegularFont.Style);
        }
        #endregion

        #region "GDI Drawing Routines"
        public static SizeF MeasureString(Graphics g, string Text, Font TheFont)
        {
            return g.MeasureString(Text, TheFont);
        }

        /// <summary>
        /// The point is rounded to whole pixels before drawing, so text lands on the same pixel
        /// grid as the integer layout offsets.
        /// </summary>
        public static void DrawString(Graphics g, string Text, Font TheFont, Brush TheBrush, PointF ThePoint)
        {
            if (!SafeGDIPointF(ThePoint))
                return;
            var P = Point.Round(ThePoint);
            g.DrawString(Text, TheFont, TheBrush, P);
        }

        public static void SetClip(Graphics g, RectangleF Rec)
        {
            // Skips the call entirely when any corner is non-finite or outside ±2^30, and the
            // existing clip stays in place.
            if (!SafeGDIRectangle(Rec))     // This gave a crash on a user's machine, so let's find out if he has a graphics issue with graphics.setclip
                return;
            g.SetClip(Rec);
        }

        public static void DrawPath(Graphics g, Pen DrawingPen, GraphicsPath GP)
        {
            if (!SafeGDIGraphicsPath(GP))
                return;
            // A path whose bounds miss the current clip bounds is skipped instead of being sent to
            // GDI+.
            if (!g.ClipBounds.IntersectsWith(GP.GetBounds()))
                return;
            g.DrawPath(DrawingPen, GP);
        }

        public static void FillPath(Graphics g, Brush FillBrush, GraphicsPath GP)
        {
            if (!SafeGDIGraphicsPath(GP))
                return;
            if (!g.ClipBounds.IntersectsWith(GP.GetBounds()))
                return;
            g.FillPath(FillBrush, GP);
        }

        public static void DrawEllipse(Graphics g, Pen DrawingPen, RectangleF Rec)
        {
            if (!SafeGDIRectangle(Rec))
                return;
            // Culls against the clip bounds after the coordinate check, so an off-clip ellipse
            // costs no drawing call.
            if (!g.ClipBounds.IntersectsWith(Rec))
                return;
            g.DrawEllipse(DrawingPen, Rec.Left, Rec.Top, Rec.Width, Rec.Height);
        }

        public static void FillEllipse(Graphics g, Brush FillBrush, RectangleF Rec)
        {
            if (!SafeGDIRectangle(Rec))
                return;
            if (!g.ClipBounds.IntersectsWith(Rec))
                return;
            g.FillEllipse(FillBrush, Rec.Left, Rec.Top, Rec.Width, Rec.Height);
        }

        public static void DrawRectangle(Graphics g, Pen DrawingPen, RectangleF Rec)
        {
            if (!SafeGDIRectangle(Rec))
                return;
            if (!g.ClipBounds.IntersectsWith(Rec))
                return;
            g.DrawRectangle(DrawingPen, Rec.Left, Rec.Top, Rec.Width, Rec.Height);
        }

        public static void FillRectangle(Graphics g, Brush FillBrush, RectangleF Rec)
        {
            if (!SafeGDIRectangle(Rec))
                return;
            if (!g.ClipBounds.IntersectsWith(Rec))
                return;
            g.FillRectangle(FillBrush, Rec.Left, Rec.Top, Rec.Width, Rec.Height);
        }

        public static void DrawLine(Graphics g, Pen DrawingPen, PointF P1, PointF P2)
        {
            if (!SafeGDIPointF(P1))
                return;
            if (!SafeGDIPointF(P2))
                return;
            // Culls using the rectangle spanned by the two end points. For example, (10,5) and
            // (2,9) span (2,5) with size 8×4.
            if (!g.ClipBounds.IntersectsWith(MakeBoundingRectangle(P1, P2)))
                return;
            g.DrawLine(DrawingPen, P1, P2);
        }
        #endregion

        #region "GDI Helpers"

        /// <summary>
        /// Tests all four corners, so a rectangle is accepted only if each of them passes
        /// SafeGDIPointF. A huge width can fail even when the origin is in range.
        /// </summary>
        public static bool SafeGDIRectangle(RectangleF Rec)
        {
            PointF TL = new PointF(Rec.Left, Rec.Top);
            PointF TR = new PointF(Rec.Right, Rec.Top);
            PointF BL = new PointF(Rec.Left, Rec.Bottom);
            PointF BR = new PointF(Rec.Right, Rec.Bottom);
            if (!SafeGDIPointF(TL))
                return false;
            if (!SafeGDIPointF(TR))
                return false;
            if (!SafeGDIPointF(BL))
                return false;
            if (!SafeGDIPointF(BR))
                return false;
            return true;
        }

        public static bool SafeGDIGraphicsPath(GraphicsPath GP)
        {
            try
            {
                // Reading PathPoints is inside the try, so any exception while fetching the points
                // counts as unsafe.
                foreach (PointF P in GP.PathPoints)
                {
                    if (!SafeGDIPointF(P))
                        return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rejects NaN, infinity, and any coordinate beyond ±VerySafe in either axis.
        /// </summary>
        public static bool SafeGDIPointF(PointF P)
        {
            if (float.IsNaN(P.X))
                return false;
            if (float.IsNaN(P.Y))
                return false;
            if (float.IsInfinity(P.X))
                return false;
            if (float.IsInfinity(P.Y))
                return false;
            // 1073741824 is 2^30, half of 2^31.
            int VerySafe = 1073741824;         // Half Int32 (guess)
            if (P.X > VerySafe)
                return false;
            if (P.X < -VerySafe)
                return false;
            if (P.Y > VerySafe)
                return false;
            if (P.Y < -VerySafe)
                return false;

            return true;
        }

        /// <summary>
        /// Normalises the two points so the rectangle has a non-negative width and height whichever
        /// order they are given in. A horizontal or vertical line gives a zero height or width.
        /// </summary>
        public static RectangleF MakeBoundingRectangle(PointF P1, PointF P2)
        {
            float X = (float)Math.Min(P1.X, P2.X);
            float W = (float)Math.Abs(P1.X - P2.X);
            float Y = (float)Math.Min(P1.Y, P2.Y);
            float H = (float)Math.Abs(P1.Y - P2.Y);
            return new RectangleF(X, Y, W, H);
        }
        #endregion
    }
}
