/*
 * Draws an interactive periodic table as a WinForms control and lets the user toggle elements in
 * and out of a selection. Each paint lays the elements out on an 18-column by 9-row grid scaled to
 * the control's size, and records each element's rectangle in a pair of lists. Mouse moves only
 * store the pointer position and request a repaint, so hover highlighting is worked out while
 * painting. A left click looks up the stored pointer position in the rectangles from the last
 * paint, toggles that element, and raises SelectedElementsChanged with a copy of the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using LADRlib.Chem;
using static LorsaNor.Helpers.GUIEvents;
using Element = LADRlib.Chem.Isotope;

namespace LorsaNor {
   public class PeriodicTableControl : UserControl {
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// AllElements and AllElementsHitBoxes are parallel lists: the rectangle at index i belongs
      /// to the element at index i. Both are cleared and rebuilt on every paint, so clicks only hit
      /// boxes after at least one paint.
      /// </summary>
      private List<ElementSymbol> AllElements = new List<ElementSymbol>();
      public List<ElementSymbol> SelectedElements = new List<ElementSymbol>();
      private List<Rectangle> AllElementsHitBoxes = new List<Rectangle>();
      /// <summary>
      /// Last known pointer position, used both for hover drawing and for the click hit test; reset
      /// to Point.Empty when the pointer leaves.
      /// </summary>
      private Point CurrentMousePositionOnControl;
      public event ElementSelectionChangedEventHandler SelectedElementsChanged;
      /// <summary>
      /// Raises the event only when there are subscribers.
      /// </summary>
      public void OnSelectedElementsChanged(ElementSelectionChangedEventArgs e) {
         if (SelectedElementsChanged != null)
            SelectedElementsChanged(this, e);
         return;
      }

      #region Construction

      public PeriodicTableControl() {
         InitializeComponent();
         return;
      }

      public PeriodicTableControl(List<ElementSymbol> _SelectedElements) {
         SetSelection(_SelectedElements);
         InitializeComponent();
         return;
      }

      /// <summary>
      /// Copies the given symbols into the existing list rather than keeping the caller's list, so
      /// later changes to that list do not affect this control. It repaints but does not raise
      /// SelectedElementsChanged.
      /// </summary>
      public void SetSelection(List<ElementSymbol> _SelectedElements) {
         this.SelectedElements.Clear();
         foreach(ElementSymbol es in _SelectedElements) {
            this.SelectedElements.Add(es);
         }
         this.Invalidate();
         return;
      }

      #endregion Construction

      #region Rendering

      protected override void OnPaint(PaintEventArgs e) {
         if (AllElements != null) AllElements.Clear();
         if (AllElementsHitBoxes != null) AllElementsHitBoxes.Clear();

         // This call exists only for its side effect. If it throws, a message is drawn and the
         // hit-box lists stay empty, so clicks do nothing.
         try {
            Isotope _El1 = PeriodicTable.GetElementByZ(1);//to initialise periodic tables...
         } catch {
            e.Graphics.DrawString("Unable to initialise periodic table class...", SystemFonts.MenuFont, Brushes.Black, new Point(5, 5));
            return;
         }

         #region orientation
         int LeftMargin = 6;
         // Each cell's size is the control size minus the outer margins and the gaps between
         // cells, divided by the cell count. At the default 462x379 this is (462-12-102)/18 =
         // 19.33 wide and (379-12-48)/9 = 35.44 high.
         float ElWidth = (this.Width - LeftMargin * 2 - (LeftMargin * 17)) / 18f;
         float ElHeight = (this.Height - LeftMargin * 2 - (LeftMargin * 8)) / 9f;
         int x = LeftMargin;
         int y = LeftMargin;
         #endregion

         // Og is skipped, so 117 boxes are drawn and registered.
         for (int z = 1; z <= 118; z++) {
            Isotope _El = PeriodicTable.GetElementByZ(z);
            if (_El.Symbol == ElementSymbol.Og) continue; //uuo is out of range and not implemented, so we ignore it
            PointF _Pt = PeriodicTable.TableCoordinates(_El.Symbol);
            // Table coordinates are 1-based: column 1 starts at the margin, and column 2 at 6 +
            // (19.33+6) = 31.33, which rounds to 31.
            float XPos = (float)x + ((_Pt.X - 1) * (ElWidth + LeftMargin));
            float YPos = (float)y + ((_Pt.Y - 1) * (ElHeight + LeftMargin));
            {
               int XPos2 = (int)Math.Round(XPos, 0, MidpointRounding.AwayFromZero);
               int YPos2 = (int)Math.Round(YPos, 0, MidpointRounding.AwayFromZero);
               int ElWidth2 = (int)Math.Round(ElWidth, 0, MidpointRounding.AwayFromZero);
               int ElHeight2 = (int)Math.Round(ElHeight, 0, MidpointRounding.AwayFromZero);
               Rectangle PtRect = new Rectangle(XPos2, YPos2, ElWidth2, ElHeight2);
               RenderElementBox(_El.Symbol, PtRect, e.Graphics);
               if (AllElements != null) AllElements.Add(_El.Symbol);
               if (AllElementsHitBoxes != null) AllElementsHitBoxes.Add(PtRect);
            }
         }
      }

      private void RenderElementBox(ElementSymbol El, Rectangle BoxRec, Graphics g) {
         Rectangle Rec2 = BoxRec;
         Rec2.Inflate(-1, -1);

         bool IsHovered = false;
         if (BoxRec.Contains(CurrentMousePositionOnControl)) IsHovered = true;
         bool IsSelected = false;
         if (SelectedElements.Contains(El)) IsSelected = true;

         // Selection takes precedence over hover for both the fill and the inner outline.
         if (IsSelected)
            using (SolidBrush sb = new SolidBrush(Color.LightBlue))
               g.FillRectangle(sb, BoxRec);
         else if (IsHovered)
            using (SolidBrush sb = new SolidBrush(SystemColors.ControlLight))
               g.FillRectangle(sb, BoxRec);

         g.DrawRectangle(Pens.Black, BoxRec);
         if (IsSelected)
            g.DrawRectangle(Pens.Orange, Rec2);
         else if (IsHovered)
            g.DrawRectangle(Pens.LightBlue, Rec2);


         Font BaseFont = SystemFonts.MenuFont;
         if (IsSelected) {
            Font BoldFont = new Font(BaseFont, FontStyle.Bold);
            BaseFont.Dispose();
            BaseFont = BoldFont;
         }

         // Takes the smaller of width and height, so the text fits the narrow default cells (19 px
         // gives a font height of about 6.98).
         float LargerDimension = new List<int> { BoxRec.Width, BoxRec.Height }.Min();
         float MainFontHeight = LargerDimension * 0.36735f;
         float FeedbackFontHeight = MainFontHeight * 0.5f;

         float ElementNameFontSplitYDiff = 0f;
         if (El.ToString().Length > 2) {//handle the hassle of "Cal" or "Tel" right-aligned problems
            SizeF LargeString, SmallString;
            using (Font f = new Font(BaseFont.Name, MainFontHeight, BaseFont.Style))
               LargeString = g.MeasureString(El.ToString(), f);
            // Three-letter symbols are drawn at 80% size and pushed down by the difference in
            // measured heights (minus 1), so their baseline roughly matches two-letter symbols.
            MainFontHeight *= 0.8f;
            using (Font f = new Font(BaseFont.Name, MainFontHeight, BaseFont.Style))
               SmallString = g.MeasureString(El.ToString(), f);

            ElementNameFontSplitYDiff = LargeString.Height - SmallString.Height - 1;
         }

         using (Font f = new Font(BaseFont.Name, MainFontHeight, BaseFont.Style))
            g.DrawString(El.ToString(), f, Brushes.Black, new PointF(BoxRec.X + 2, BoxRec.Y + 2 + ElementNameFontSplitYDiff));


         // The check mark uses half of the unshrunk font height, because FeedbackFontHeight was
         // computed before the 0.8 reduction. It is anchored 2 px inside the bottom-right corner.
         if (IsSelected) {
            string CheckMark = "✔";
            using (Font f = new Font(BaseFont.Name, FeedbackFontHeight, BaseFont.Style)) {
               SizeF CheckMarkSize = g.MeasureString(CheckMark, f);
               g.DrawString(CheckMark, f, Brushes.Black, new PointF(BoxRec.Right - CheckMarkSize.Width - 2, BoxRec.Bottom - CheckMarkSize.Height - 2));
            }
         }
         BaseFont.Dispose();
      }

      #endregion Rendering

      #region Event handlers

      /// <summary>
      /// Every pointer move repaints the whole control so the hovered box updates.
      /// </summary>
      private void PeriodicTableControl_MouseMove(object sender, MouseEventArgs e) {
         CurrentMousePositionOnControl = e.Location;
         this.Invalidate();
         return;
      }

      private void PeriodicTableControl_Resize(object sender, EventArgs e) {
         this.Invalidate();
         return;
      }

      private void PeriodicTableControl_MouseLeave(object sender, EventArgs e) {
         // Point.Empty (0,0) lies inside the outer margin, so no box counts as hovered.
         CurrentMousePositionOnControl = Point.Empty;
         this.Invalidate();
         return;
      }

      /// <summary>
      /// Also wired to MouseDoubleClick, so each click of a double-click runs this toggle. The hit
      /// test uses the position stored by MouseMove, not e.Location.
      /// </summary>
      private void PeriodicTableControl_MouseClick(object sender, MouseEventArgs e) {
         #region assertions
         if (e.Button != System.Windows.Forms.MouseButtons.Left) return;
         if (AllElements == null) return;
         if (AllElementsHitBoxes == null) return;
         #endregion assertions
         bool GotHit = false;
         foreach(Rectangle PtRect in AllElementsHitBoxes) {
            if (PtRect.Contains(CurrentMousePositionOnControl)) {
               // Rectangle compares by value, so IndexOf returns the first box with equal bounds.
               int Index = AllElementsHitBoxes.IndexOf(PtRect);
               ElementSymbol el = AllElements[Index];
               if (SelectedElements.Contains(el))
                  SelectedElements.Remove(el);
               else
                  SelectedElements.Add(el);
               GotHit = true;
               break;
            }
         }
         if (GotHit) {
            // The event receives a copy of the selection, so handlers that change the list do not
            // alter the control's own state.
            ElementSelectionChangedEventArgs esc = new ElementSelectionChangedEventArgs();
            esc.CurrentlySelectedElements = new List<ElementSymbol>();
            foreach (ElementSymbol es in this.SelectedElements) {
               esc.CurrentlySelectedElements.Add(es);
            }
            OnSelectedElementsChanged(esc);
            // Refresh repaints immediately instead of waiting for the next paint cycle like
            // Invalidate does.
            this.Refresh();
         }
         return;
      }

      #endregion Event handlers

      #region Component Designer generated code

      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      /// <summary>
      /// DoubleBuffered is enabled because the control repaints on every mouse move, and double
      /// buffering reduces flicker.
      /// </summary>
      private void InitializeComponent() {
         this.SuspendLayout();
         // 
         // PeriodicTableControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.DoubleBuffered = true;
         this.Name = "PeriodicTableControl";
         this.Size = new System.Drawing.Size(462, 379);
         this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PeriodicTableControl_MouseClick);
         this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PeriodicTableControl_MouseClick);
         this.MouseLeave += new System.EventHandler(this.PeriodicTableControl_MouseLeave);
         this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PeriodicTableControl_MouseMove);
         this.Resize += new System.EventHandler(this.PeriodicTableControl_Resize);
         this.ResumeLayout(false);

      }

      #endregion Component Designer generated code
   }
}
