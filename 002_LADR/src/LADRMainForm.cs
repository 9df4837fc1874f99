/*
 * Lays out the main window as a seven-column grid of group boxes that scales with the form.
 * LayoutGUI first sizes the action log panel from the form height, scaled for screen DPI. It then
 * derives gaps and box sizes from TriggerSize, capped by the client area below the menu strip.
 * Columns are placed left to right, each X taken from the previous box's Right plus a gap. Columns
 * three to six hold an upper and a lower box, column two only an upper one, and the first and
 * seventh span the full content height.
 */
using System;
using System.Windows.Forms;
using LorsaNor;
using System.Drawing;

namespace LADR
{
    public partial class LADRMainForm : LorsaNor.LorsaNorForm
    {
        private void LayoutGUI() 
        {
            // adjf scales fixed pixel sizes by screen DPI relative to 96, so 144 DPI gives 1.5.
            float adjf = 1;
            using (Graphics g = CreateGraphics())
            {
                //Adjust for DPI
                adjf = g.DpiX / 96;
            }

            // The log gets whatever height is left after 431 scaled pixels: at 1.5, 431*1.5 =
            // 646.5, which Convert.ToInt32 rounds to even as 646, so an 800-pixel form leaves 154.
            int actionLogPanelHeight = ((this.Height - Convert.ToInt32(431 * adjf)));
            // Below 20 pixels the panel is hidden but kept at height 20, so it never takes a tiny
            // or negative size.
            if (actionLogPanelHeight < 20)
            {
                actionLogPanel1.Visible = false;
                actionLogPanel1.Height = 20;
            }
            else
            {
                actionLogPanel1.Visible = true;
                actionLogPanel1.Height = actionLogPanelHeight;
            }

            int formClientWidth = this.ClientRectangle.Width;
            int formClientHeight = this.ClientRectangle.Height - menuStrip1.Height;

            //Geometry Factors; These adjust the relative size of the borders and the size
            //of the group boxes. For example, the formWidth is used to calculate an initial width
            int formWidth = TriggerSize.Width;
            int formHeight = TriggerSize.Height;
            int minFormHeight = 330;
            int minGBWidth = 162;
            int minGBHeight = 160;
            // The reference size is clamped down to the real client area, so the grid shrinks with
            // a small window but never grows past TriggerSize.
            int formClientX = formWidth;

            if (formClientWidth < formWidth)
                formClientX = formClientWidth;

            int formClientY = formHeight;
            if (formClientHeight < formHeight)
                formClientY = formClientHeight;

            int cols = 7;
            int leftMarginFactor = 0;
            int topMarginFactor = menuStrip1.Bottom;
            // The column gap is the width left after seven 160-pixel boxes, split over eight gaps
            // counting both margins: a width of 1300 gives (1300-1120)/8 = 22. Both gaps are
            // floored at 1.
            int interGBWidthFactor = (formWidth - (minGBHeight * cols)) / (cols + 1);
            // The row gap is half the height above 330, so a height of 400 gives 35.
            int interGBHeightFactor = (formHeight - minFormHeight) / 2;
            if (interGBWidthFactor < 1)
                interGBWidthFactor = 1;
            if (interGBHeightFactor < 1)
                interGBHeightFactor = 1;

            // Box width shares the clamped width after eight gaps, so 1300 gives (1300-176)/7 =
            // 160, with a floor of 10.
            int initGBWidth = (formClientX - (interGBWidthFactor * (cols + 1))) / cols;
            if (initGBWidth<10)
                initGBWidth = 10;

            //First column
            this.gbFileLoading.X = leftMarginFactor + interGBWidthFactor;
            this.gbFileLoading.Width = initGBWidth;

            //Second column
            this.gbLogbook.X = this.gbFileLoading.Right + interGBWidthFactor;
            this.gbLogbook.Width = initGBWidth;

            //Third column
            this.gbQS.X = this.gbLogbook.Right + interGBWidthFactor;
            this.gbQS.Width = initGBWidth;
            this.gbBackgrounds.X = this.gbQS.X;
            this.gbBackgrounds.Width = initGBWidth;

            //Fourth column
            this.gbTimePeriods.X = this.gbQS.Right + interGBWidthFactor;
            this.gbTimePeriods.Width = initGBWidth;
            this.gbImages.X = this.gbTimePeriods.X;
            this.gbImages.Width = initGBWidth;

            //Fifth column
            this.gbAnalysisLog.X = this.gbTimePeriods.Right + interGBWidthFactor;
            this.gbAnalysisLog.Width = initGBWidth;
            this.gbCalibrations.X = this.gbAnalysisLog.X;
            this.gbCalibrations.Width = initGBWidth;

            //Sixth column
            this.gbInterferences.X = this.gbAnalysisLog.Right + interGBWidthFactor;
            this.gbInterferences.Width = initGBWidth;
            this.gbAnalysisLogReview.X = this.gbInterferences.X;
            this.gbAnalysisLogReview.Width = initGBWidth;

            //Seventh column
            this.gbResults.X = this.gbInterferences.Right + interGBWidthFactor;
            this.gbResults.Width = initGBWidth;

            // Full-height boxes get the clamped height less top and bottom gaps, and each half box
            // gets half of that less a middle gap. A height of 400 gives 330 and (330-35)/2 = 147,
            // and both are floored at 10.
            int topContentHeight = formClientY - (interGBHeightFactor * 2);

            int lowContentHeight = (topContentHeight - interGBHeightFactor) / 2;

            if (topContentHeight < 10)
                topContentHeight = 10;
            if (lowContentHeight < 10)
                lowContentHeight = 10;

            //Rows
            this.gbFileLoading.Y = topMarginFactor + interGBHeightFactor;
            this.gbFileLoading.Height = topContentHeight;
            this.gbLogbook.Y = this.gbFileLoading.Y;
            this.gbLogbook.Height = lowContentHeight;
            this.gbBackgrounds.Y = this.gbLogbook.Bottom + interGBHeightFactor;
            this.gbBackgrounds.Height = lowContentHeight;
            this.gbQS.Y = this.gbFileLoading.Y;
            this.gbQS.Height = lowContentHeight;
            this.gbImages.Y = this.gbQS.Bottom + interGBHeightFactor;
            this.gbImages.Height = lowContentHeight;
            this.gbTimePeriods.Y = this.gbFileLoading.Y;
            this.gbTimePeriods.Height = lowContentHeight;
            this.gbCalibrations.Y = this.gbTimePeriods.Bottom + interGBHeightFactor;
            this.gbCalibrations.Height = lowContentHeight;
            this.gbAnalysisLog.Y = this.gbFileLoading.Y;
            this.gbAnalysisLog.Height = lowContentHeight;
            this.gbAnalysisLogReview.Y = this.gbAnalysisLog.Bottom + interGBHeightFactor;
            this.gbAnalysisLogReview.Height = lowContentHeight;
            this.gbInterferences.Y = this.gbFileLoading.Y;
            this.gbInterferences.Height = lowContentHeight;
            this.gbResults.Y = this.gbFileLoading.Y;
            this.gbResults.Height = topContentHeight;


        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only when disposing is true, that is, from
            // Dispose rather than a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
