using System;
using System.Collections.Generic;
using System.Linq;
using LADRlib.Misc;

using System.Windows.Forms;
using System.Drawing;
using LADRlib.MathLib;

namespace LorsaNor.Helpers
{
    /// <summary>
    /// Methods for outputting more complex forms of graph
    /// </summary>
    public static class Plotting
    {


        /// <summary>
        /// Draws a box & Whisker plot in 2D
        /// </summary>
        public static void BoxWhisker(Graphics g, int BoxX, int BoxY, int Width,
            int BoxBottom, int BoxTop, int BoxBar, int WhiskerBottom, int WhiskerTop, List<int> Outliers)
        {
            // To draw the box (we take a given width)
            Rectangle PlotBox = new Rectangle(
                BoxX - Width/2, BoxBottom,
                Width , BoxTop-BoxBottom
                );

            // Colours
            using (Pen GreyLine = new Pen(Color.FromArgb(128,Color.Black)))
            using (Brush Marker = new SolidBrush(Color.Black))
            using (Brush WhiskerBrush = new SolidBrush(Color.White))
            using (Pen Line = new Pen(Color.Black))
            {

                // Optional whiskers if we have outliers
                if (Outliers != null && Outliers.Count() > 0)
                { 
                    // Whiskers (optional grey part)
                    int WhiskerBottomData = Outliers.Min();
                    // The grey stem runs from the lowest outlier y through BoxY to the highest. It
                    // is drawn first so the whiskers and box paint over it.
                    int WhiskerTopData = Outliers.Max();
                
                    GDIHelper.DrawLine(g, GreyLine, new Point(BoxX, WhiskerBottomData), new Point(BoxX, BoxY));
                    GDIHelper.DrawLine(g, GreyLine, new Point(BoxX, BoxY), new Point(BoxX, WhiskerTopData));
                }

                

                // Upper and lower whisker limits
                GDIHelper.DrawLine(g, Line, new Point(BoxX, WhiskerTop), new Point(BoxX, WhiskerBottom));
                // Caps are centred on BoxX with integer halving: Width 7 gives caps from BoxX - 3
                // to BoxX + 3.
                GDIHelper.DrawLine(g, Line, new Point(BoxX - Width / 2, WhiskerTop), new Point(BoxX + Width / 2, WhiskerTop));
                GDIHelper.DrawLine(g, Line, new Point(BoxX - Width / 2, WhiskerBottom), new Point(BoxX + Width / 2, WhiskerBottom));

                // Inside-center and outline of the box
                g.FillRectangle(WhiskerBrush, PlotBox);
                // The box spans y from BoxBottom to BoxTop, so BoxTop must be the larger pixel
                // value for a positive height. The white fill drawn just before this hides the
                // stem inside the box.
                g.DrawRectangle(Line, PlotBox);
                
                // The blackbar crossing the box
                GDIHelper.DrawLine(g, Line, new Point(BoxX - Width / 2, BoxBar), new Point(BoxX + Width / 2, BoxBar));

                // Add outliers outside the box-whisker
                int i = 4;
                if (Outliers != null && Outliers.Count() > 0)
                {
                    foreach (int Outlier in Outliers)
                    {
                        // A 4-pixel dot is centred on (BoxX, Outlier). Outliers are y pixel
                        // positions and all lie on the x = BoxX line.
                        Rectangle DataPoint = new Rectangle(BoxX - i / 2, Outlier - i / 2, i, i);
                        g.FillEllipse(Marker, DataPoint);
                    }
                }

            }
        }
        

    }
}
