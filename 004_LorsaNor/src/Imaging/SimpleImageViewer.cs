using LorsaNor.Helpers;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LorsaNor.Imaging
{
    /// <summary>
    /// My simple implementation of a pan and zoom image dialog.
    /// </summary>
    public partial class SimpleImageViewer : UserControl
    {
        private Image ImageWithInfoFrame = null;
        private Image DisplayImage = null;
        private double CurrentZoom = 1d;
        private double ZoomCenterX = 0d;
        private double ZoomCenterY = 0d;
        private Bitmap Buffer = null;
        private Point CurrentMouseLocation = new Point();
        private bool Interpolate = true;

        public SimpleImageViewer()
        {
            InitializeComponent();
            // MouseWheel is attached in code. Wheel events go to the focused control, which
            // PictureBox_Click restores.
            MouseWheel += PictureBox_MouseWheel;
        }

        /// <summary>
        /// Sets the error message for the control.  This wipes out any image.
        /// </summary>
        /// <param name="_ErrorMessage">The message to display</param>
        public void SetErrorMessage(string _ErrorMessage)
        {
            lblErrorMessage.Visible = true;
            lblErrorMessage.Text = _ErrorMessage;

            tslImageInfo.Visible = false;
            
            DisplayImage = null;
            CurrentZoom = 1;
            ZoomCenterX = 0;
            ZoomCenterY = 0;
            RangeCheckOffsets();
            UpdateBuffer();
        }

        /// <summary>
        /// Clears the control of any text and images.
        /// </summary>
        public void ClearImage()
        {
            lblErrorMessage.Visible = false;
            tslImageInfo.Visible = false;
            
            DisplayImage = null;
            CurrentZoom = 1;
            ZoomCenterX = 0;
            ZoomCenterY = 0;
            RangeCheckOffsets();
            UpdateBuffer();
        }

        /// <summary>
        /// An optional addition when we want to telegraph what the original image dimensions were.
        /// </summary>
        /// <param name="_Image"></param>
        public void SetImageWithInfoFrame(Bitmap _Image)
        {
            // This image is kept across SetImage and ClearImage until it is replaced.
            ImageWithInfoFrame = _Image;
        }

        /// <summary>
        /// Sets the image to the display
        /// </summary>
        /// <param name="NewImage"></param>
        public void SetImage(Bitmap NewImage)
        {
            lblErrorMessage.Visible = false;
            if (NewImage == null)
            {
                tslImageInfo.Visible = false;
            }
            else
            {
                tslImageInfo.Visible = true;
                tslImageInfo.Text = NewImage.Width.ToString() + " × " + NewImage.Height.ToString() + " pixels";
            }

            // Zoom and pan reset when the new image exists and there is no old image or their
            // sizes differ. Otherwise the current zoom and center carry over to the new image.
            if (NewImage != null &&
                (DisplayImage == null || DisplayImage.Size != NewImage.Size))
            {
                ResetZoom();
            }
            DisplayImage = NewImage;
            RangeCheckOffsets();
            UpdateBuffer();
        }

        /// <summary>
        /// Redraws the image as needed
        /// </summary>
        public void UpdateBuffer()
        {
            // With no image, the toolbar and scroll bars are disabled, so save, zoom and the
            // interpolation toggle are unavailable.
            if (DisplayImage == null)
            {
                pictureBox1.Image = null;
                vScrollBar1.Enabled = false;
                hScrollBar1.Enabled = false;
                toolStrip1.Enabled = false;
                return;
            }

            vScrollBar1.Enabled = true;
            hScrollBar1.Enabled = true;
            toolStrip1.Enabled = true;
            
            // The buffer is reused while the picture box size is unchanged. Premultiplied ARGB is
            // the format GDI+ draws fastest.
            if (Buffer == null || Buffer.Size != pictureBox1.Size)
            {
                Buffer = new Bitmap(pictureBox1.Width, pictureBox1.Height,
                    System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            }

            // This runs after the buffer exists, because the portal calculations return
            // placeholders while Buffer is null.
            RangeCheckOffsets();
            RectangleF what = new RectangleF(GetPortalLocation(), GetPortalSize());
            int MaxX = Buffer.Width - 1;
            int MaxY = Buffer.Height - 1;
            Rectangle where = new Rectangle(0, 0, MaxX, MaxY);

            using (Graphics g = Graphics.FromImage(Buffer))
            {
                g.Clear(Color.Black);

                if (Interpolate == true)
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                    // The toggle icon is only refreshed here, so it reflects Interpolate only
                    // while an image is shown.
                    tsbDrawingQuality.Image = LorsaNor_Icons_v1.CheckTrue_32;
                }
                else
                {
                    // Nearest neighbor shows each source pixel as a sharp block when zoomed in.
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    tsbDrawingQuality.Image = LorsaNor_Icons_v1.CheckFalse_32;
                }

                g.DrawImage(DisplayImage, where, what, GraphicsUnit.Pixel);
            }

            pictureBox1.Image = Buffer;
            this.Refresh();
        }

        /// <summary>
        /// The upper left corner of the image portal
        /// </summary>
        /// <returns></returns>
        private PointF GetPortalLocation()
        {
            if (DisplayImage == null | Buffer == null)
            {
                return PointF.Empty;
            }

            SizeF PSize = GetPortalSize();
            PointF PCenter = GetZoomCenterOnImage();

            // The portal is centered on the zoom center, so its corner can be negative or past the
            // image edge near the borders or when zoomed out.
            return new PointF(PCenter.X - (PSize.Width / 2), PCenter.Y - (PSize.Height / 2));
        }

        /// <summary>
        /// Returns the point defining the center of the image portal, on the image.
        /// </summary>
        /// <returns></returns>
        private PointF GetZoomCenterOnImage()
        {
            if (DisplayImage == null | Buffer == null)
            {
                return PointF.Empty;
            }

            // ZoomCenterX and ZoomCenterY are percentages of the image size, e.g. 50 on a 400
            // pixel width gives 200.
            double OffsetX = ZoomCenterX / 100d * DisplayImage.Width;
            double OffsetY = ZoomCenterY / 100d * DisplayImage.Height;

            return new PointF((float)OffsetX, (float)OffsetY);
        }

        /// <summary>
        /// Puts the image point at the center of the zoom portal.
        /// </summary>
        /// <param name="ImagePoint"></param>
        private void SetZoomCenterToImagePoint(PointF ImagePoint)
        {
            if (DisplayImage == null | Buffer == null)
            {
                return;
            }

            // Converts the image point to a percentage of the image size, e.g. x 100 on a 400
            // pixel wide image gives 25.
            ZoomCenterX = ImagePoint.X / DisplayImage.Width * 100;
            ZoomCenterY = ImagePoint.Y / DisplayImage.Height * 100;

            // Clamps to 0..100 before the values reach the scroll bars, whose Value must lie
            // within their range.
            RangeCheckOffsets();

            // Detaching the handler keeps the assignment from writing the truncated integer back
            // into ZoomCenterX and triggering a redraw. The caller redraws.
            hScrollBar1.ValueChanged -= HorizontalScroll_ValueChanged;
            hScrollBar1.Value = (int)ZoomCenterX;
            hScrollBar1.ValueChanged += HorizontalScroll_ValueChanged;
            vScrollBar1.ValueChanged -= VerticalScroll_ValueChanged;
            vScrollBar1.Value = (int)ZoomCenterY;
            vScrollBar1.ValueChanged += VerticalScroll_ValueChanged;
        }

        /// <summary>
        /// The size of the portal, i.e. zoom rectangle.
        /// </summary>
        /// <returns></returns>
        private SizeF GetPortalSize()
        {
            if (DisplayImage == null | Buffer == null)
            {
                // Returning 1×1 instead of zero keeps the divisions in MapImageToBuffer finite.
                return new SizeF(1, 1);
            }

            // At zoom 1 the portal covers the whole image but takes the buffer's aspect, so the
            // image fits with black bands. For example, a 400×200 image in an 800×800 buffer takes
            // the second branch and gives a 400×400 portal.
            double ImageAspect = (double)DisplayImage.Width / DisplayImage.Height;
            double BufferAspect = (double)Buffer.Width / Buffer.Height;

            double PiW = 0;
            double PiH = 0;

            if (ImageAspect < BufferAspect)
            {
                //Width limited
                PiH = DisplayImage.Height * CurrentZoom;
                // Smaller CurrentZoom means a smaller portal and a larger apparent image. A 0.5
                // zoom shows half the image height.
                PiW = (double)Buffer.Width / Buffer.Height * (PiH);
            }
            else
            {
                //Height limited
                PiW = DisplayImage.Width * CurrentZoom;
                PiH = (double)Buffer.Height / Buffer.Width * (PiW);
            }

            return new SizeF((float)PiW, (float)PiH);
        }

        /// <summary>
        /// Checks the zoom offsets to ensure it is in the proper range.
        /// </summary>
        private void RangeCheckOffsets()
        {
            if (ZoomCenterX < 0) { ZoomCenterX = 0; }
            if (ZoomCenterX > 100) { ZoomCenterX = 100; }
            if (ZoomCenterY < 0) { ZoomCenterY = 0; }
            if (ZoomCenterY > 100) { ZoomCenterY = 100; }
        }

        /// <summary>
        /// Resets the zoom to the optimal size and horizontal and vertical scroll bar offsets
        /// </summary>
        public void ResetZoom()
        {
            // This does not redraw. FitToImage and SetImage call UpdateBuffer afterwards.
            CurrentZoom = 1;

            ZoomCenterX = 50;
            ZoomCenterY = 50;
            hScrollBar1.ValueChanged -= HorizontalScroll_ValueChanged;
            hScrollBar1.Value = (int)ZoomCenterX;
            hScrollBar1.ValueChanged += HorizontalScroll_ValueChanged;
            vScrollBar1.ValueChanged -= VerticalScroll_ValueChanged;
            vScrollBar1.Value = (int)ZoomCenterY;
            vScrollBar1.ValueChanged += VerticalScroll_ValueChanged;
        }

        /// <summary>
        /// Declares an empty point that simplifies functions with an optional mouse coordinates input.
        /// </summary>
        private Point EmptyPoint
        {
            get
            {
                // (-1, -1) marks the absence of a mouse position.
                return new Point(-1, -1);
            }
        }

        /// <summary>
        /// Zooms the image in.
        /// </summary>
        public void ZoomIn()
        {
            ZoomIn(EmptyPoint);
        }

        /// <summary>
        /// Zooms in on the current display image.
        /// </summary>
        /// <param name="MouseCoords">Location of the current mouse pointer in control coordinates</param>
        public void ZoomIn(Point MouseCoords)
        {
            // Each step shrinks the portal to 70%: 1, 0.7, 0.49 and so on. Steps stop once the
            // zoom is at or below 0.02.
            const double StepSize = 0.7;
            const double MinimumZoom = 0.02;

            if (CurrentZoom > MinimumZoom)
            {
                CurrentZoom *= StepSize;

                RangeCheckOffsets();
                UpdateBuffer();
            }
        }

        /// <summary>
        /// Zooms the image out.
        /// </summary>
        public void ZoomOut()
        {
            ZoomOut(EmptyPoint);
        }

        /// <summary>
        /// Zooms out from the current display image.
        /// </summary>
        /// <param name="MouseCoords">Location of the current mouse pointer in control coordinates</param>
        public void ZoomOut(Point MouseCoords)
        {
            // Each step grows the portal by 30%, up to a zoom of about 10, where much of the
            // buffer stays black.
            const double StepSize = 1.3;
            const double MaximumZoom = 10d;

            if (CurrentZoom < MaximumZoom)
            {
                CurrentZoom *= StepSize;

                RangeCheckOffsets();
            }
            UpdateBuffer();
        }

        private void ZoomIn_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }

        private void ZoomOut_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }

        private void VerticalScroll_ValueChanged(object sender, EventArgs e)
        {
            ZoomCenterY = vScrollBar1.Value;
            UpdateBuffer();
        }

        private void HorizontalScroll_ValueChanged(object sender, EventArgs e)
        {
            ZoomCenterX = hScrollBar1.Value;
            UpdateBuffer();
        }

        /// <summary>
        /// Handles zooming in or out on the image using the scroll on the mouse
        /// </summary>
        private void PictureBox_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0)
            {
                ZoomIn(CurrentMouseLocation);
            }
            else if (e.Delta < 0)
            {
                ZoomOut(CurrentMouseLocation);
            }
        }

        private void PictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (DisplayImage != null)
                {
                    // Both points are mapped with the same portal before the center moves.
                    // Subtracting their difference from the center makes the image follow the
                    // cursor.
                    PointF PriorPoint = MapBufferToImage(CurrentMouseLocation);
                    PointF CurrentPoint = MapBufferToImage(e.Location);
                    double ChangeX = CurrentPoint.X - PriorPoint.X;
                    double ChangeY = CurrentPoint.Y - PriorPoint.Y;

                    PointF C2IP = GetZoomCenterOnImage();
                    PointF NewCenterPoint = new PointF(C2IP.X - (float)ChangeX, 
                                                       C2IP.Y - (float)ChangeY);
                    SetZoomCenterToImagePoint(NewCenterPoint);
                    RangeCheckOffsets();
                    UpdateBuffer();
                }
            }
            // Updated on every move, dragging or not, so the first drag step and the wheel both
            // use the last hover position.
            CurrentMouseLocation = new Point(e.X, e.Y);
        }

        private void ResetZoom_Click(object sender, EventArgs e)
        {
            FitToImage();
        }

        /// <summary>
        /// Resizes the image to fit into the window.
        /// </summary>
        public void FitToImage()
        {
            ResetZoom();
            RangeCheckOffsets();
            UpdateBuffer();
        }

        /// <summary>
        /// Bring the focus back to the window when clicking on the picturebox.
        /// </summary>
        private void PictureBox_Click(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// Maps a point on the buffer image to a corresponding image coordinate
        /// </summary>
        /// <param name="BufferPoint"></param>
        /// <returns></returns>
        private PointF MapBufferToImage(PointF BufferPoint)
        {
            if (DisplayImage == null | Buffer == null)
            {
                return PointF.Empty;
            }

            PointF PortalStart = GetPortalLocation();
            SizeF PortalSize = GetPortalSize();

            // Buffer pixels to image pixels. With a 400 wide portal and an 800 wide buffer, buffer
            // x 100 maps to the portal start plus 50.
            double MultX = PortalSize.Width / Buffer.Width;
            double MultY = PortalSize.Height / Buffer.Height;

            double NewX = PortalStart.X + (BufferPoint.X * MultX);
            double NewY = PortalStart.Y + (BufferPoint.Y * MultY);

            return new PointF((float)NewX, (float)NewY);
        }

        /// <summary>
        /// Converts an image coordinate point to a point on the buffer
        /// </summary>
        /// <param name="ImagePoint"></param>
        /// <returns></returns>
        private PointF MapImageToBuffer(PointF ImagePoint)
        {
            if (DisplayImage == null | Buffer == null)
            {
                return PointF.Empty;
            }

            PointF PortalStart = GetPortalLocation();
            SizeF PortalSize = GetPortalSize();

            // This is the inverse of MapBufferToImage.
            double MultX = (Buffer.Width / PortalSize.Width);
            double MultY = (Buffer.Height / PortalSize.Height);

            double NewX = (ImagePoint.X - PortalStart.X) * MultX;
            double NewY = (ImagePoint.Y - PortalStart.Y) * MultY;

            return new PointF((float)NewX, (float)NewY);
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            if (DisplayImage == null)
            {
                return;
            }

            if (saveFileDialog1.ShowDialog(this.FindForm()) == DialogResult.OK)
            {
                SaveToFile(saveFileDialog1.FileName);
            }
        }

        public void SaveToFile(string Filename)
        {
            if (DisplayImage == null)
            {
                return;
            }

            try
            {
                // Always written as PNG, whatever extension the name has.
                DisplayImage.Save(Filename, System.Drawing.Imaging.ImageFormat.Png);

                if (ImageWithInfoFrame != null)
                {
                    // For example, "shot.png" also produces "shot_WithInfo.png" in the same
                    // folder.
                    string InfoImageName = Path.Combine(Path.GetDirectoryName(Filename),
                        Path.GetFileNameWithoutExtension(Filename) + @"_WithInfo" + Path.GetExtension(Filename));
                    ImageWithInfoFrame.Save(InfoImageName, System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            catch
            {
                // One message covers a failure of either file. If the main save succeeded, that
                // file stays on disk.
                CrossThreadDialogManager.ShowPopUp(this.FindForm(), @"There was an error saving the image.", @"Save Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void tsbDrawingQuality_Click(object sender, EventArgs e)
        {
            Interpolate = !Interpolate;
            UpdateBuffer();
        }

        private void SimpleImageViewer_SizeChanged(object sender, EventArgs e)
        {
            // The picture box fills the area beside the vertical scroll bar and between the
            // toolbar and the horizontal scroll bar. Its 100×100 minimum keeps the buffer size
            // above zero.
            pictureBox1.Width = this.Width - vScrollBar1.Width;
            pictureBox1.Height = this.Height - hScrollBar1.Height - toolStrip1.Height;

            // The error label covers exactly the picture area.
            lblErrorMessage.Location = pictureBox1.Location;
            lblErrorMessage.Size = pictureBox1.Size;

            // UpdateBuffer recreates the buffer at the new size.
            UpdateBuffer();
        }
    }
}
