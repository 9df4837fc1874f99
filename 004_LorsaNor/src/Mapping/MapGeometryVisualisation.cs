using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using LADRlib.Imaging;

namespace LorsaNor.Mapping
{
    /// <summary>
    /// Draws the map geometry of the project its form edits (the first image): the scan lines
    /// with their width of one beam height, and the laser spots one pulse apart along each line
    /// in the beam's shape, scaled to fit. The form changes the geometry in place, so the control
    /// looks for a change twice a second and redraws then.
    /// </summary>
    public partial class MapGeometryVisualisation : UserControl
    {
        /// <summary>
        /// Spots are left out above this many, where they would only fill the lines.
        /// </summary>
        private const int MaxSpotsDrawn = 5000;

        private string DrawnGeometry = "";

        public MapGeometryVisualisation()
        {
            InitializeComponent();
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        private LAImageGeometry GetGeometry()
        {
            LorsaNorForm Form = FindForm() as LorsaNorForm;
            if (Form == null || Form.FormProject == null || Form.FormProject.Images.ImageList.Count == 0) return null;
            return Form.FormProject.Images.ImageList[0].ImageGeometry;
        }

        private static string Describe(LAImageGeometry G)
        {
            if (G == null) return "";
            return string.Join(";", G.Width, G.Height, G.NumScanLines, G.ScanLineSpacing, G.SpotWidth, G.SpotHeight, G.ScanSpeed, G.RepetitionRate, G.BeamShape.Shape);
        }

        private void timerCheck_Tick(object sender, EventArgs e)
        {
            if (Describe(GetGeometry()) != DrawnGeometry) Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            LAImageGeometry G = GetGeometry();
            DrawnGeometry = Describe(G);
            if (G == null || G.Width <= 0 || G.Height <= 0)
            {
                e.Graphics.DrawString("No map geometry", Font, Brushes.Gray, 6, 6);
                return;
            }

            // Microns to pixels, the whole map fitted inside a margin.
            int Margin = 10;
            float Scale = (float)Math.Min((ClientSize.Width - 2 * Margin) / G.Width, (ClientSize.Height - 2 * Margin - Font.Height) / G.Height);
            if (Scale <= 0) return;
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TranslateTransform(Margin, Margin);
            g.DrawRectangle(Pens.Gray, 0, 0, (float)G.Width * Scale, (float)G.Height * Scale);

            double Step = G.RepetitionRate > 0 ? G.ScanSpeed / G.RepetitionRate : 0;
            long SpotsPerLine = Step > 0 ? (long)Math.Floor(Math.Max(0, G.Width - G.SpotWidth) / Step) + 1 : 0;
            bool DrawSpots = SpotsPerLine > 0 && SpotsPerLine * G.NumScanLines <= MaxSpotsDrawn;
            float SpotW = (float)G.SpotWidth * Scale;
            float SpotH = (float)G.SpotHeight * Scale;
            using (Brush LineFill = new SolidBrush(Color.FromArgb(60, Color.SteelBlue)))
            using (Pen SpotPen = new Pen(Color.FromArgb(160, Color.DarkRed)))
            {
                for (int Line = 0; Line < G.NumScanLines; Line++)
                {
                    float Top = (float)(Line * G.ScanLineSpacing) * Scale;
                    g.FillRectangle(LineFill, 0, Top, (float)G.Width * Scale, SpotH);
                    if (!DrawSpots) continue;
                    for (long Spot = 0; Spot < SpotsPerLine; Spot++)
                    {
                        RectangleF R = new RectangleF((float)(Spot * Step) * Scale, Top, SpotW, SpotH);
                        if (G.BeamShape.Shape == BeamShape.Rectangle)
                            g.DrawRectangle(SpotPen, R.X, R.Y, R.Width, R.Height);
                        else
                            g.DrawEllipse(SpotPen, R);
                    }
                }
            }
            g.ResetTransform();
            string Caption = G.Width.ToString("N0", CultureInfo.CurrentCulture) + " × " + G.Height.ToString("N0", CultureInfo.CurrentCulture) + " μm, " + G.NumScanLines + " scan lines" + (DrawSpots ? "" : " (spots too many to show)");
            g.DrawString(Caption, Font, Brushes.Black, Margin, ClientSize.Height - Font.Height - 4);
        }
    }
}
