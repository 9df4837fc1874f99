using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using LADRlib;
using LADRlib.ActionLog;
using LADRlib.Chem;
using LADRlib.LogBook;
using LADRlib.MathLib;
using LADRlib.Misc;
using LADRlib.Plotting;
using LADRlib.SRM;
using static LADRlib.Processing.Spikes.SpikeProcessing;

namespace LorsaNor.Helpers
{
    /// <summary>
    /// Positions of the images in GUIHelpers.GetValidationImageList: the ValidationResult values
    /// in their order, then a blank image.
    /// </summary>
    public enum ValidationCode
    {
        OK,
        Information,
        Warning,
        Error,
        Blank
    }

    /// <summary>
    /// Small pieces shared by the forms and panels: table column set-up, status and sample-type
    /// images, combo boxes of reference materials and isotopes, file dialogs for log books and
    /// laser logs, and chart export.
    /// </summary>
    public static class GUIHelpers
    {
        private const string LogBookFilterField = "GUIHelpers.LogBookFilterIndex";
        private const string LaserLogFileFilterField = "GUIHelpers.LaserLogFileFilterIndex";

        private static readonly SampleType[] SampleTypesInIndexOrder = { SampleType.CalibrationStandard, SampleType.InterferenceStandard, SampleType.SecondaryReferenceMaterial, SampleType.Unknown, SampleType.Map, SampleType.Background };

        private static readonly Dictionary<string, Image> ComboIcons = new Dictionary<string, Image>();

        #region Table columns

        /// <summary>
        /// Times are in seconds, shown with three decimals and right aligned.
        /// </summary>
        public static void ConfigureTimeColumn(OLVColumn Column)
        {
            Column.AspectToStringFormat = "{0:0.000}";
            Column.TextAlign = HorizontalAlignment.Right;
        }

        /// <summary>
        /// Signal values (counts per second), shown with one decimal and right aligned.
        /// </summary>
        public static void ConfigureCountsColumn(OLVColumn Column)
        {
            Column.AspectToStringFormat = "{0:0.0}";
            Column.TextAlign = HorizontalAlignment.Right;
        }

        /// <summary>
        /// The selected rows, in ascending order.
        /// </summary>
        public static List<int> GetSelectedIndices(ObjectListView Table)
        {
            List<int> Indices = GeneralHelpers.ConvertToIntList(Table.SelectedIndices);
            Indices.Sort();
            return Indices;
        }

        /// <summary>
        /// Selects exactly the given rows; indices past the end of the table are left out.
        /// </summary>
        public static void SetSelectedIndices(ObjectListView Table, List<int> Indices)
        {
            Table.SelectedIndices.Clear();
            int Count = Table.GetItemCount();
            foreach (int i in Indices)
            {
                if (i >= 0 && i < Count)
                    Table.SelectedIndices.Add(i);
            }
        }

        #endregion

        #region Images

        /// <summary>
        /// A new list holding the status images in ValidationCode order.
        /// </summary>
        public static ImageList GetValidationImageList()
        {
            ImageList List = new ImageList();
            List.ColorDepth = ColorDepth.Depth32Bit;
            List.ImageSize = new Size(16, 16);
            List.Images.Add(LorsaNor_Icons_v1.StatusGood_16);
            List.Images.Add(LorsaNor_Icons_v1.ErrInfo_24);
            List.Images.Add(LorsaNor_Icons_v1.ErrWarning_16);
            List.Images.Add(LorsaNor_Icons_v1.StatusBad_16);
            List.Images.Add(LorsaNor_Icons_v1.Blank_16);
            return List;
        }

        /// <summary>
        /// The status image of a validation result, at toolbar size.
        /// </summary>
        public static Image GetValidationImage(ValidationResult Result)
        {
            switch (Result)
            {
                case ValidationResult.OK: return LorsaNor_Icons_v1.StatusGood_24;
                case ValidationResult.Information: return LorsaNor_Icons_v1.ErrInfo_24;
                case ValidationResult.Warning: return LorsaNor_Icons_v1.ErrWarning_24;
                default: return LorsaNor_Icons_v1.StatusBad_24;
            }
        }

        public static Image GetSampleTypeImage(SampleType Type)
        {
            switch (Type)
            {
                case SampleType.CalibrationStandard: return LorsaNor_Icons_v1.SampleType_CalibrationStandard_16;
                case SampleType.SecondaryReferenceMaterial: return LorsaNor_Icons_v1.SampleType_SecondaryStandard_16;
                case SampleType.InterferenceStandard: return LorsaNor_Icons_v1.SampleType_InterferenceStandard_16;
                case SampleType.Map: return LorsaNor_Icons_v1.SampleType_Map_16;
                case SampleType.Background: return LorsaNor_Icons_v1.SampleType_Background_16;
                default: return LorsaNor_Icons_v1.SampleType_Unknown_16;
            }
        }

        /// <summary>
        /// A new list of the sample-type images: image i is the type whose
        /// LogBookTypeHelper.LogBookTypeToIndex is i, and each is also keyed by LogBookTypeToString.
        /// </summary>
        public static ImageList SampleTypeImageList()
        {
            return MakeSampleTypeImageList(new Size(16, 16));
        }

        /// <summary>
        /// A new list of the sample-type images, as SampleTypeImageList, with slots wide enough for
        /// two types side by side.
        /// </summary>
        public static ImageList CombinationSampleTypeImageList
        {
            get { return MakeSampleTypeImageList(new Size(32, 16)); }
        }

        private static ImageList MakeSampleTypeImageList(Size ImageSize)
        {
            ImageList List = new ImageList();
            List.ColorDepth = ColorDepth.Depth32Bit;
            List.ImageSize = ImageSize;
            foreach (SampleType Type in SampleTypesInIndexOrder)
                List.Images.Add(LogBookTypeHelper.LogBookTypeToString(Type), MakeSampleTypeComboImage(new List<SampleType>() { Type }));
            return List;
        }

        /// <summary>
        /// The images of all the types, side by side in list order.
        /// </summary>
        public static Image MakeSampleTypeComboImage(List<SampleType> Types)
        {
            if (Types == null || Types.Count == 0)
                Types = new List<SampleType>() { SampleType.Unknown };
            Bitmap Combo = new Bitmap(16 * Types.Count, 16, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(Combo))
            {
                g.Clear(Color.Transparent);
                for (int i = 0; i < Types.Count; i++)
                {
                    Image TypeImage = GetSampleTypeImage(Types[i]);
                    g.DrawImage(TypeImage, new Rectangle(16 * i, 0, 16, 16));
                }
            }
            return Combo;
        }

        /// <summary>
        /// The combined image of a sample's types; one image is kept per combination.
        /// </summary>
        public static Image GetComboIcon(SampleTypeList Types)
        {
            List<SampleType> TypeList = (Types == null || Types.SampleTypes == null || Types.SampleTypes.Count == 0) ? new List<SampleType>() { SampleType.Unknown } : Types.SampleTypes;
            string Key = string.Join(",", TypeList.Select(t => ((int)t).ToString()));
            lock (ComboIcons)
            {
                Image Icon;
                if (!ComboIcons.TryGetValue(Key, out Icon))
                {
                    Icon = MakeSampleTypeComboImage(new List<SampleType>(TypeList));
                    ComboIcons.Add(Key, Icon);
                }
                return Icon;
            }
        }

        #endregion

        #region Tool strips

        public static void SelectToolStripButton(ToolStripButton Button)
        {
            Button.Checked = true;
        }

        public static void DeselectToolStripButton(ToolStripButton Button)
        {
            Button.Checked = false;
        }

        /// <summary>
        /// Sets a spike drop-down for signal periods by the project's spike-removal mode: off when
        /// removal is disabled, and its undo item only where the mode allows undoing.
        /// </summary>
        public static void SetUpSpikeDropDownSignals(ToolStripDropDownButton Button, Project WorkingProject)
        {
            SetUpSpikeDropDown(Button, OptionHelper.SignalsDisabled(WorkingProject), OptionHelper.SignalsCanUndo(WorkingProject));
        }

        /// <summary>
        /// As SetUpSpikeDropDownSignals, by the mode for background periods.
        /// </summary>
        public static void SetUpSpikeDropDownBackgrounds(ToolStripDropDownButton Button, Project WorkingProject)
        {
            SetUpSpikeDropDown(Button, OptionHelper.BackgroundsDisabled(WorkingProject), OptionHelper.BackgroundsCanUndo(WorkingProject));
        }

        private static void SetUpSpikeDropDown(ToolStripDropDownButton Button, bool Disabled, bool CanUndo)
        {
            Button.Enabled = !Disabled;
            foreach (ToolStripItem Item in Button.DropDownItems)
            {
                if (Item.Name.StartsWith("tsbSpikes_Undo"))
                    Item.Enabled = CanUndo;
            }
        }

        #endregion

        #region Combo boxes

        /// <summary>
        /// Fills the combo with the names of the reference materials.
        /// </summary>
        public static void InitSRMCombo(ComboBox Combo, ProjectSRMs SRMs)
        {
            Combo.Items.Clear();
            foreach (SRM aSRM in SRMs.StandardReferenceMaterials)
                Combo.Items.Add(aSRM.UniqueName);
        }

        /// <summary>
        /// Selects the named reference material, or nothing when the name is not in the list.
        /// </summary>
        public static void SetSRMComboFromSRM(ComboBox Combo, string SRMName, ProjectSRMs SRMs)
        {
            Combo.SelectedIndex = (SRMName != null && SRMs.GetByName(SRMName) != null) ? Combo.Items.IndexOf(SRMName) : -1;
        }

        /// <summary>
        /// The name of the chosen reference material, or an empty string when none of the list is
        /// chosen.
        /// </summary>
        public static string GetSRMFromCombo(ComboBox Combo, ProjectSRMs SRMs)
        {
            string Name = Combo.SelectedItem as string;
            if (Name == null || SRMs.GetByName(Name) == null)
                return "";
            return Name;
        }

        /// <summary>
        /// Fills the combo with the project's masses.
        /// </summary>
        public static void InitISCombo(ComboBox Combo, Project WorkingProject)
        {
            Combo.Items.Clear();
            foreach (Isotope Mass in WorkingProject.ProjectData.ListOfMasses)
                Combo.Items.Add(Mass);
        }

        public static void SetISComboFromIS(ComboBox Combo, Isotope Mass)
        {
            Combo.SelectedIndex = (Mass == null) ? -1 : Combo.Items.IndexOf(Mass);
        }

        /// <summary>
        /// The project's mass whose name the combo shows, or null.
        /// </summary>
        public static Isotope GetISFromCombo(ComboBox Combo, Project WorkingProject)
        {
            return WorkingProject.ProjectData.ListOfMasses.FirstOrDefault(m => m.ToString() == Combo.Text);
        }

        #endregion

        #region Placement

        /// <summary>
        /// Places the form with its centre on the point (screen coordinates), kept inside the
        /// working area of that screen.
        /// </summary>
        public static void CenterFormOnPoint(Form TheForm, Point Centre)
        {
            Rectangle Area = Screen.FromPoint(Centre).WorkingArea;
            int X = Math.Max(Area.Left, Math.Min(Centre.X - TheForm.Width / 2, Area.Right - TheForm.Width));
            int Y = Math.Max(Area.Top, Math.Min(Centre.Y - TheForm.Height / 2, Area.Bottom - TheForm.Height));
            TheForm.StartPosition = FormStartPosition.Manual;
            TheForm.Location = new Point(X, Y);
        }

        /// <summary>
        /// Places the form over the centre of the calling form; with no caller, on the screen's
        /// centre.
        /// </summary>
        public static void CenterFormOnParent(Form TheForm, Form Parent)
        {
            if (Parent == null)
            {
                TheForm.StartPosition = FormStartPosition.CenterScreen;
                return;
            }
            CenterFormOnPoint(TheForm, new Point(Parent.Left + Parent.Width / 2, Parent.Top + Parent.Height / 2));
        }

        /// <summary>
        /// Moves the control, placed in the parent's client coordinates, back inside the parent's
        /// client area as far as its size allows.
        /// </summary>
        public static void EnsureControlFitsOnParent(Control Parent, Control Child)
        {
            int X = Math.Max(0, Math.Min(Child.Left, Parent.ClientSize.Width - Child.Width));
            int Y = Math.Max(0, Math.Min(Child.Top, Parent.ClientSize.Height - Child.Height));
            Child.Location = new Point(X, Y);
        }

        #endregion

        #region File dialogs

        /// <summary>
        /// Log book files are CSV or Excel sheets; the filter the user chose last in this form is
        /// chosen again.
        /// </summary>
        public static void SetUpOpenLogBookDialog(OpenFileDialog Dialog, Project WorkingProject, LorsaNorForm TheForm)
        {
            Dialog.Title = "Open " + WorkingProject.ExpectedLogBookType.ToString() + " Log Book File";
            Dialog.Filter = "Log Book Files (*.csv;*.xlsx;*.xls)|*.csv;*.xlsx;*.xls|CSV Files (*.csv)|*.csv|Excel Files (*.xlsx;*.xls)|*.xlsx;*.xls|All Files (*.*)|*.*";
            Dialog.FilterIndex = StoredFilterIndex(TheForm, LogBookFilterField);
        }

        public static void SaveLogBookFilter(OpenFileDialog Dialog, LorsaNorForm TheForm)
        {
            TheForm?.CustomFormFields.Set(LogBookFilterField, Dialog.FilterIndex.ToString());
        }

        /// <summary>
        /// A project keeps its log book as CSV (an Excel sheet is converted when loaded), so it is
        /// saved as CSV under its original name.
        /// </summary>
        public static void SetUpSaveLogBookDialog(SaveFileDialog Dialog, Project WorkingProject)
        {
            Dialog.Title = "Save Log Book File";
            Dialog.Filter = "CSV Files (*.csv)|*.csv|All Files (*.*)|*.*";
            Dialog.FilterIndex = 1;
            Dialog.InitialDirectory = LADRlibSystem.SystemConfig.PrevPaths.GetLastLogBookFolder();
            Dialog.FileName = (WorkingProject.LogBookDataFile == null) ? "" : Path.GetFileNameWithoutExtension(WorkingProject.LogBookDataFile.Filename) + ".csv";
        }

        /// <summary>
        /// Laser log files of the project's expected format; the filter the user chose last in
        /// this form is chosen again.
        /// </summary>
        public static void SetUpOpenLaserLogFileDialog(OpenFileDialog Dialog, Project WorkingProject, LorsaNorForm TheForm)
        {
            Dialog.Title = "Open " + WorkingProject.ExpectedLaserLogFileType.ToString() + " Laser Log File";
            if (WorkingProject.ExpectedLaserLogFileType == LaserLogFileFormat.GeoStar_Verbose_v1)
                Dialog.Filter = "Log Files (*.log;*.txt)|*.log;*.txt|All Files (*.*)|*.*";
            else
                Dialog.Filter = "CSV Files (*.csv)|*.csv|All Files (*.*)|*.*";
            Dialog.FilterIndex = StoredFilterIndex(TheForm, LaserLogFileFilterField);
        }

        public static void SaveLaserLogFileFilter(OpenFileDialog Dialog, LorsaNorForm TheForm)
        {
            TheForm?.CustomFormFields.Set(LaserLogFileFilterField, Dialog.FilterIndex.ToString());
        }

        /// <summary>
        /// A laser log file is kept as it was read, so it is saved under its original name.
        /// </summary>
        public static void SetUpSaveLaserLogFileDialog(SaveFileDialog Dialog, Project WorkingProject)
        {
            string Name = (WorkingProject.LaserLogFileDataFile == null) ? "" : WorkingProject.LaserLogFileDataFile.Filename;
            string Extension = Path.GetExtension(Name);
            Dialog.Title = "Save Laser Log File";
            Dialog.Filter = string.IsNullOrEmpty(Extension) ? "All Files (*.*)|*.*" : Extension.TrimStart('.').ToUpperInvariant() + " Files (*" + Extension + ")|*" + Extension + "|All Files (*.*)|*.*";
            Dialog.FilterIndex = 1;
            Dialog.InitialDirectory = LADRlibSystem.SystemConfig.PrevPaths.GetLastLogBookFolder();
            Dialog.FileName = Name;
        }

        private static int StoredFilterIndex(LorsaNorForm TheForm, string Field)
        {
            int Index;
            if (TheForm != null && Parsing.TryParseInt(TheForm.CustomFormFields.Get(Field), out Index) && Index > 0)
                return Index;
            return 1;
        }

        #endregion

        #region Charts

        /// <summary>
        /// A dashed vertical line at the start and at the end of each known laser ablation in the
        /// log book.
        /// </summary>
        public static List<Tuple<SimpleDataChart.GuideLineType, double, LineProperties, string>> GetGuideLinesForChart(ProjectLogBook LogBook)
        {
            var Lines = new List<Tuple<SimpleDataChart.GuideLineType, double, LineProperties, string>>();
            foreach (LogBookEntry Entry in LogBook.Log)
            {
                if (!Entry.IsAblationSpanKnown())
                    continue;
                TimePeriod Ablation = Entry.GetKnownAblationSpanAbsolute();
                LineProperties Line = new LineProperties(new Colour(Color.DimGray));
                Line.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                Lines.Add(new Tuple<SimpleDataChart.GuideLineType, double, LineProperties, string>(SimpleDataChart.GuideLineType.Vertical, Ablation.StartTime, Line, ""));
                Lines.Add(new Tuple<SimpleDataChart.GuideLineType, double, LineProperties, string>(SimpleDataChart.GuideLineType.Vertical, Ablation.EndTime, Line.Clone(), ""));
            }
            return Lines;
        }

        /// <summary>
        /// The file name for one of several charts saved together: the chosen name with the
        /// chart's axis title (or control name) added, e.g. "run.png" becomes "run_206Pb_238U.png".
        /// </summary>
        public static string MakeChartFilename(SimpleDataChart Chart, string FileName)
        {
            string Title = string.IsNullOrEmpty(Chart.ChartAxisTitleY1) ? Chart.Name : Chart.ChartAxisTitleY1;
            string Part = LADRlib.Util.LADRlibPaths.MakeFilenameSafe(string.IsNullOrEmpty(Title) ? "Chart" : Title);
            return Path.Combine(Path.GetDirectoryName(FileName), Path.GetFileNameWithoutExtension(FileName) + "_" + Part + Path.GetExtension(FileName));
        }

        /// <summary>
        /// Draws the chart into an enhanced metafile. A failure is written to the project's action
        /// log.
        /// </summary>
        public static void SaveChartToVector(Project WorkingProject, SimpleDataChart Chart, string FileName)
        {
            try
            {
                using (Graphics Reference = Chart.CreateGraphics())
                {
                    IntPtr hdc = Reference.GetHdc();
                    try
                    {
                        using (Metafile Vector = new Metafile(FileName, hdc, new Rectangle(0, 0, Chart.Width, Chart.Height), MetafileFrameUnit.Pixel, EmfType.EmfPlusDual))
                        using (Graphics g = Graphics.FromImage(Vector))
                        {
                            Chart.RenderChart(g);
                        }
                    }
                    finally
                    {
                        Reference.ReleaseHdc(hdc);
                    }
                }
            }
            catch (Exception ex)
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv2_Error, "The chart could not be saved to \"" + FileName + "\". " + ex.Message);
            }
        }

        /// <summary>
        /// Draws the chart into a PNG bitmap UpScale times the size shown. A failure is written to
        /// the project's action log.
        /// </summary>
        public static void SaveChartToBitmap(Project WorkingProject, SimpleDataChart Chart, string FileName, double UpScale)
        {
            try
            {
                int Width = Math.Max(1, (int)Math.Round(Chart.Width * UpScale));
                int Height = Math.Max(1, (int)Math.Round(Chart.Height * UpScale));
                using (Bitmap Picture = new Bitmap(Width, Height, PixelFormat.Format32bppArgb))
                {
                    using (Graphics g = Graphics.FromImage(Picture))
                    {
                        g.ScaleTransform((float)UpScale, (float)UpScale);
                        Chart.RenderChart(g);
                    }
                    Picture.Save(FileName, ImageFormat.Png);
                }
            }
            catch (Exception ex)
            {
                WorkingProject.AddToActionLog(ErrorLevel.Lv2_Error, "The chart could not be saved to \"" + FileName + "\". " + ex.Message);
            }
        }

        #endregion
    }
}
