using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Analysis;
using LADRlib.Chem;
using LADRlib.Data;
using LADRlib.Imaging;
using LADRlib.MathLib;
using LADRlib.Misc;

namespace LorsaNor.Imaging
{
    /// <summary>
    /// Edits an image's name, comment and display settings (colour map, scale, resolution,
    /// binning and file format, applied to every output that follows the image's settings) and
    /// previews the image of one mass, or of the summed data, in simpleImageViewer1. The preview
    /// paints each positioned reading of the image's analyses over its ablated area, coloured by
    /// its count rate on the colour map and scale chosen, at the resolution chosen.
    /// </summary>
    public partial class ImageConfigurator : UserControl
    {
        /// <summary>
        /// The preview is kept below this many pixels a side.
        /// </summary>
        private const int MaxPreviewSide = 4000;

        private Profile WorkingProfile;
        private Project WorkingProject;
        private bool IsFormSavingAndClosing = false;
        private bool Filling = false;

        public LAImage WorkingImage;

        /// <summary>
        /// Null previews the summed data.
        /// </summary>
        public Isotope PreviewMass;

        public event EventHandler WasEdited;

        public ImageConfigurator()
        {
            InitializeComponent();
            foreach (LAImageDisplayColourMap.ColourMapType T in Enum.GetValues(typeof(LAImageDisplayColourMap.ColourMapType))) cboColourMap.Items.Add(LAImageDisplayColourMap.ToString(T));
            foreach (LAImageDisplayScale.Scale S in Enum.GetValues(typeof(LAImageDisplayScale.Scale))) cboScale.Items.Add(LAImageDisplayScale.ToString(S));
            foreach (LAImageDisplayBinning.Binning B in Enum.GetValues(typeof(LAImageDisplayBinning.Binning))) cboBinning.Items.Add(LAImageDisplayBinning.ToString(B));
            foreach (LAImageDisplayFormat.Format F in Enum.GetValues(typeof(LAImageDisplayFormat.Format))) cboFormat.Items.Add(LAImageDisplayFormat.ToString(F));
            // The editor changes the custom map in place, by mouse, by its node colour dialog or
            // by its interpolation buttons.
            colourMapEditor1.MouseUp += ColourMapEditor1_Changed;
            colourMapEditor1.DoubleClick += ColourMapEditor1_Changed;
            foreach (RadioButton RB in colourMapEditor1.Controls.OfType<RadioButton>()) RB.CheckedChanged += ColourMapEditor1_Changed;
        }

        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            if (IsFormSavingAndClosing) return;
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;
        }

        public void FormSavingAndClosing()
        {
            ApplyTextBoxes();
            IsFormSavingAndClosing = true;
        }

        private void OnWasEdited()
        {
            if (Filling || IsFormSavingAndClosing) return;
            if (WasEdited != null) WasEdited(this, EventArgs.Empty);
            else UpdateGUI();
        }

        public void UpdateGUI()
        {
            if (IsFormSavingAndClosing) return;
            Filling = true;
            LAImage Img = WorkingImage;
            pnlSettings.Enabled = Img != null;
            if (Img != null)
            {
                tbName.Text = Img.Name;
                tbComment.Text = Img.Comment;
                LAImageDisplay D = Img.ImageDisplay;
                cboColourMap.SelectedItem = LAImageDisplayColourMap.ToString(D.GlobalColMap);
                cbReverse.Checked = D.GlobalReverseColMap;
                cboScale.SelectedItem = LAImageDisplayScale.ToString(D.GlobalScale);
                nudResolution.Value = Math.Max(nudResolution.Minimum, Math.Min(nudResolution.Maximum, (decimal)D.GlobalResolution));
                cboBinning.SelectedItem = LAImageDisplayBinning.ToString(D.GlobalBinning);
                cboFormat.SelectedItem = LAImageDisplayFormat.ToString(D.GlobalFormat);
                cbOverview.Checked = D.SaveOverviewImage;
                colourMapEditor1.Visible = D.GlobalColMap == LAImageDisplayColourMap.ColourMapType.Custom;
                if (colourMapEditor1.Visible)
                {
                    colourMapEditor1.InitControl(D.GlobalCustomColourMap);
                    colourMapEditor1.UpdateGUI();
                }
            }
            Filling = false;
            UpdatePreview();
        }

        #region Edits

        private void ApplyTextBoxes()
        {
            if (WorkingImage == null || Filling || IsFormSavingAndClosing) return;
            if (tbName.Text == WorkingImage.Name && tbComment.Text == WorkingImage.Comment) return;
            WorkingImage.Name = tbName.Text;
            WorkingImage.Comment = tbComment.Text;
            OnWasEdited();
        }

        private void TextBox_Validated(object sender, EventArgs e)
        {
            ApplyTextBoxes();
        }

        private void Setting_Changed(object sender, EventArgs e)
        {
            if (WorkingImage == null || Filling) return;
            LAImageDisplay D = WorkingImage.ImageDisplay;
            if (cboColourMap.SelectedItem != null) D.GlobalColMap = LAImageDisplayColourMap.FromString((string)cboColourMap.SelectedItem);
            D.GlobalReverseColMap = cbReverse.Checked;
            if (cboScale.SelectedItem != null) D.GlobalScale = LAImageDisplayScale.FromString((string)cboScale.SelectedItem);
            D.GlobalResolution = (double)nudResolution.Value;
            if (cboBinning.SelectedItem != null) D.GlobalBinning = LAImageDisplayBinning.FromString((string)cboBinning.SelectedItem);
            if (cboFormat.SelectedItem != null) D.GlobalFormat = LAImageDisplayFormat.FromString((string)cboFormat.SelectedItem);
            D.SaveOverviewImage = cbOverview.Checked;
            D.SyncGlobalToDisplaySettings();
            OnWasEdited();
        }

        /// <summary>
        /// Taken up after the editor has handled the event itself, since the editor's own
        /// handlers may come later in line than this one.
        /// </summary>
        private void ColourMapEditor1_Changed(object sender, EventArgs e)
        {
            if (WorkingImage == null || Filling) return;
            BeginInvoke((Action)delegate
            {
                if (WorkingImage == null || IsDisposed) return;
                WorkingImage.ImageDisplay.SyncGlobalToDisplaySettings();
                OnWasEdited();
            });
        }

        #endregion

        #region Preview

        private void UpdatePreview()
        {
            if (WorkingImage == null || WorkingProject == null)
            {
                simpleImageViewer1.ClearImage();
                return;
            }
            string Message;
            Bitmap Preview = RenderPreview(out Message);
            if (Preview == null) simpleImageViewer1.SetErrorMessage(Message);
            else simpleImageViewer1.SetImage(Preview);
        }

        /// <summary>
        /// Readings without a position (no map geometry applied yet) are left out; a reading
        /// that a log scale cannot show (zero or below) stays transparent.
        /// </summary>
        private Bitmap RenderPreview(out string Message)
        {
            if (PreviewMass == null) WorkingProject.CheckAndGenerateSumData();
            DataList Source = PreviewMass == null ? WorkingProject.SumData : WorkingProject.ProjectData.GetMassDataList(PreviewMass);
            if (Source == null)
            {
                Message = "There is no data for " + (PreviewMass == null ? "the summed masses." : PreviewMass.ToString() + ".");
                return null;
            }

            List<PointF[]> Areas = new List<PointF[]>();
            List<double> Values = new List<double>();
            foreach (string Hash in WorkingImage.ImageData.AnalysisHashCodes)
            {
                AnalysisLogEntry ALE = WorkingProject.AnalysisLog.GetFromLookupDictionary(Hash);
                if (ALE == null) continue;
                foreach (TimePeriod TP in ALE.IntegrationPeriods)
                {
                    foreach (DataPoint P in Source.GetData(TP.StartTime, TP.EndTime))
                    {
                        PointF[] Area = P.GetOnSampleAblationEnvelope();
                        if (Area == null || Area.Length < 3) continue;
                        Areas.Add(Area);
                        Values.Add(P.GetCPSdbl());
                    }
                }
            }
            if (Areas.Count == 0)
            {
                Message = "The image's analyses have no readings with a position. Define the map geometry to place them.";
                return null;
            }

            LAImageDisplay D = WorkingImage.ImageDisplay;
            double[] Scaled = ScaleValues(Values, D.GlobalScale);
            double Min = Scaled.Where(V => !double.IsNaN(V)).DefaultIfEmpty(0).Min();
            double Max = Scaled.Where(V => !double.IsNaN(V)).DefaultIfEmpty(0).Max();

            LAImageDisplayOutput Settings = new LAImageDisplayOutput(PreviewMass == null ? null : new MassRatioResultKey(PreviewMass));
            Settings.ColMap = D.GlobalColMap;
            Settings.ReverseColMap = D.GlobalReverseColMap;
            Settings.CustomColourMap = D.GlobalCustomColourMap;
            // The summed data has no isotope colour of its own.
            if (PreviewMass == null && Settings.ColourMapContainsIsotopeColour()) Settings.ColMap = LAImageDisplayColourMap.ColourMapType.Greyscale;
            ColourMap Map = Settings.GetColourMap(WorkingProject);

            // Positions are in µm and the resolution in pixels per mm.
            float MinX = Areas.Min(A => A.Min(P => P.X)), MaxX = Areas.Max(A => A.Max(P => P.X));
            float MinY = Areas.Min(A => A.Min(P => P.Y)), MaxY = Areas.Max(A => A.Max(P => P.Y));
            float PxPerMicron = (float)(D.GlobalResolution / 1000);
            float Longest = Math.Max(MaxX - MinX, MaxY - MinY) * PxPerMicron;
            if (Longest > MaxPreviewSide) PxPerMicron *= MaxPreviewSide / Longest;
            int Width = Math.Max(1, (int)Math.Ceiling((MaxX - MinX) * PxPerMicron));
            int Height = Math.Max(1, (int)Math.Ceiling((MaxY - MinY) * PxPerMicron));

            Bitmap Image = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(Image))
            {
                g.Clear(Color.Transparent);
                for (int i = 0; i < Areas.Count; i++)
                {
                    if (double.IsNaN(Scaled[i])) continue;
                    double Position = Max > Min ? (Scaled[i] - Min) / (Max - Min) : 1;
                    PointF[] Pixels = Areas[i].Select(P => new PointF((P.X - MinX) * PxPerMicron, (P.Y - MinY) * PxPerMicron)).ToArray();
                    using (SolidBrush B = new SolidBrush(Map.GetColour(Position).ToNativeObject()))
                    {
                        g.FillPolygon(B, Pixels);
                    }
                }
            }
            Message = "";
            return Image;
        }

        /// <summary>
        /// Log: base-10 logarithm (NaN for zero or less); SymLog: the logarithm of one plus the
        /// size, with the sign kept; ECDF: the share of readings below each (0 to 1).
        /// </summary>
        private static double[] ScaleValues(List<double> Values, LAImageDisplayScale.Scale Scale)
        {
            switch (Scale)
            {
                case LAImageDisplayScale.Scale.Log:
                    return Values.Select(V => V > 0 ? Math.Log10(V) : double.NaN).ToArray();
                case LAImageDisplayScale.Scale.SymLog:
                    return Values.Select(V => Math.Sign(V) * Math.Log10(1 + Math.Abs(V))).ToArray();
                case LAImageDisplayScale.Scale.ECDF:
                    List<double> Sorted = Values.Where(V => !double.IsNaN(V)).OrderBy(V => V).ToList();
                    double Denominator = Math.Max(1, Sorted.Count - 1);
                    return Values.Select(V => double.IsNaN(V) ? double.NaN : LowerBound(Sorted, V) / Denominator).ToArray();
                default:
                    return Values.ToArray();
            }
        }

        private static int LowerBound(List<double> Sorted, double V)
        {
            int Index = Sorted.BinarySearch(V);
            if (Index < 0) return ~Index;
            while (Index > 0 && Sorted[Index - 1] == V) Index--;
            return Index;
        }

        #endregion
    }
}
