/*
 * Holds one deferred drawing instruction (lines, ellipses and boxes, or a text label) and replays
 * it onto a GDI+ Graphics on request. The constructors and SetBox fill the public shape lists and
 * choose the action. Render then either measures the label and positions it against an anchor, or
 * merges every shape list into one GraphicsPath and strokes or fills it in Colour.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace LorsaNor
{
	public class BackingGraphic
	{

		/// <summary>
		/// Selects how Render treats this object: Write paints Label, Draw strokes the shape path,
		/// and Fill fills it.
		/// </summary>
		public BackingGraphicAction GraphicAction = BackingGraphicAction.Draw;

		/// <summary>
		/// Left unset, this is the enum's zero value, DashStyle.Solid.
		/// </summary>
		public DashStyle PenStyle;
		public float PenWidth = 1.0f;
		/// <summary>
		/// Added as one connected polyline in list order, not as separate segments.
		/// </summary>
		public List<PointF> Points;
		public List<RectangleF> Rectangles;
		public List<RectangleF> Ellipses;
		/// <summary>
		/// When true, Render joins the last point of the polyline back to its first.
		/// </summary>
		public bool CloseFigure;
		/// <summary>
		/// Used as the pen, brush or text colour, depending on GraphicAction.
		/// </summary>
		public Color Colour = Color.Black;

		public string Label;
		public PointF LabelLocation;
		/// <summary>
		/// Says which point of the measured text box LabelLocation marks.
		/// </summary>
		public BackingGraphicAnchor LabelLocationAnchor = BackingGraphicAnchor.Center;
		public Font LabelFont;
		/// <summary>
		/// When true, a box filled with LabelBackingColour and outlined in LabelBorderColour is
		/// painted behind the text.
		/// </summary>
		public bool DecorateLabel;
		public Color LabelBackingColour;
		public Color LabelBorderColour;

		public BackingGraphic()
		{

		}

		//Line/dashed line
		public BackingGraphic(Color LineCol, PointF LineStart, PointF LineEnd)
		{
			Colour = LineCol;
			this.Points = new List<PointF>();
			Points.Add(LineStart);
			Points.Add(LineEnd);
			GraphicAction = BackingGraphicAction.Draw;

		}

		//Ellipse
		public BackingGraphic(Color LineCol, RectangleF Ellipse)
		{
			Colour = LineCol;
			Ellipses = new List<RectangleF>();
			Ellipses.Add(Ellipse);
			GraphicAction = BackingGraphicAction.Draw;
		}

		public BackingGraphic(string _Label, PointF CentreLocation, Color TextCol, Font _Font)
		{
			LabelLocationAnchor = BackingGraphicAnchor.Center;
			this.Label = _Label;
			this.LabelLocation = CentreLocation;
			this.Colour = TextCol;
			this.LabelFont = _Font;
			this.GraphicAction = BackingGraphicAction.Write;
		}

		public BackingGraphic(string _Label, RectangleF CentreLocation, Color TextCol, Font _Font)
		{
			LabelLocationAnchor = BackingGraphicAnchor.Center;
			this.Label = _Label;
			// Uses the centre of the rectangle, so (0, 0, 100, 20) gives (50, 10).
			this.LabelLocation = new PointF(CentreLocation.X + CentreLocation.Width / 2, CentreLocation.Y + CentreLocation.Height / 2);
			this.Colour = TextCol;
			this.LabelFont = _Font;
			this.GraphicAction = BackingGraphicAction.Write;
		}

		/// <summary>
		/// Appends a box centred on CenterPoint and creates the list on first use. Integer halving
		/// means a 5x5 box centred at (10, 10) starts at (8, 8).
		/// </summary>
		public void SetBox(Point CenterPoint, Size BoxSize)
		{
                if (this.Rectangles == null)
                {
                    Rectangles = new List<RectangleF>();
                }
                Rectangles.Add(new System.Drawing.Rectangle(new Point(CenterPoint.X - BoxSize.Width / 2, CenterPoint.Y - BoxSize.Height / 2), BoxSize));
		}

		//Handles Draw, Write, and Fill
		public void Render(ref Graphics g)
		{

			if (GraphicAction == BackingGraphicAction.Write)
			{
				// IsNullOrWhiteSpace also rejects null and empty strings, so a whitespace-only
				// label draws nothing.
				if (!string.IsNullOrEmpty(Label) & !string.IsNullOrWhiteSpace(Label))
				{
					SizeF LabelSize = g.MeasureString(Label, LabelFont);
					RectangleF LabelBound = RectangleF.Empty;

					// Turns the anchor point into the text box's top-left corner. For example,
					// Center with location (100, 50) and size 40x10 gives (80, 45). Any anchor not
					// listed leaves the bound empty, so the text lands at (0, 0).
					switch (LabelLocationAnchor)
					{
						case BackingGraphicAnchor.Center:
							LabelBound = new RectangleF(new PointF(LabelLocation.X - LabelSize.Width / 2, LabelLocation.Y - LabelSize.Height / 2), LabelSize);
							break;
						case BackingGraphicAnchor.TL:
							LabelBound = new RectangleF(new PointF(LabelLocation.X, LabelLocation.Y), LabelSize);
							break;
						case BackingGraphicAnchor.TR:
							LabelBound = new RectangleF(new PointF(LabelLocation.X - LabelSize.Width, LabelLocation.Y), LabelSize);
							break;
						case BackingGraphicAnchor.BL:
							LabelBound = new RectangleF(new PointF(LabelLocation.X, LabelLocation.Y - LabelSize.Height), LabelSize);
							break;
						case BackingGraphicAnchor.BR:
							LabelBound = new RectangleF(new PointF(LabelLocation.X - LabelSize.Width, LabelLocation.Y - LabelSize.Height), LabelSize);
							break;
						case BackingGraphicAnchor.MiddleLeft:
							LabelBound = new RectangleF(new PointF(LabelLocation.X, LabelLocation.Y - LabelSize.Height/2), LabelSize);
							break;
						case BackingGraphicAnchor.MiddleRight:
							LabelBound = new RectangleF(new PointF(LabelLocation.X - LabelSize.Width, LabelLocation.Y - LabelSize.Height/2), LabelSize);
							break;
					}

					if (DecorateLabel)
					{
							// Rounds to whole pixels and grows the box by one pixel on each side,
							// so the frame sits just outside the text.
							System.Drawing.Rectangle fillbound = System.Drawing.Rectangle.Inflate(System.Drawing.Rectangle.Round(LabelBound), 1, 1);

							using (SolidBrush labelbackingbrush = new SolidBrush(LabelBackingColour))
							{
								g.FillRectangle(labelbackingbrush, fillbound);
							}

							using (Pen labelborderpen = new Pen(LabelBorderColour))
							{
								g.DrawRectangle(labelborderpen, fillbound);
							}				
						
					}

					using (SolidBrush Brush = new SolidBrush(Colour))
					{
						g.DrawString(Label, LabelFont, Brush, LabelBound.Location);
					}

				}
			}
			else
			{
				// All shape lists go into one path, so a single pen or brush covers the lines,
				// ellipses and boxes together.
				using (GraphicsPath gpath = new GraphicsPath())
				{

					if (this.Points != null)
					{

						gpath.AddLines(this.Points.ToArray());

						if (this.CloseFigure == true)
						{
							gpath.CloseFigure();
						}
					}

					if (this.Ellipses != null)
					{
						foreach (RectangleF e in this.Ellipses)
						{
							gpath.AddEllipse(e);
						}
					}

                    if (this.Rectangles != null)
                    {
                        foreach (RectangleF r in this.Rectangles)
                        {
                            gpath.AddRectangle(r);
                        }
                    }

					// Any action other than Draw or Fill renders nothing here.
					switch (GraphicAction)
					{
						case BackingGraphicAction.Draw:
							using (Pen _Pen = new Pen(this.Colour))
							{
								_Pen.Width = this.PenWidth;
								_Pen.DashStyle = this.PenStyle;
								// The path is drawn only when
								// Helpers.GDIHelper.SafeGDIGraphicsPath returns true for it.
								if (Helpers.GDIHelper.SafeGDIGraphicsPath(gpath) == true)
								{
									g.DrawPath(_Pen, gpath);
								}
							}
							break;
						case BackingGraphicAction.Fill:
							using (SolidBrush _Brush = new SolidBrush(this.Colour))
							{
								if (Helpers.GDIHelper.SafeGDIGraphicsPath(gpath) == true)
								{
									g.FillPath(_Brush, gpath);
								}
							}
							break;
					}

				}
			}

		}

	}

}
