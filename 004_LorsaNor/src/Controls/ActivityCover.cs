/*
 * Lays this control over another control to show an animated indicator and a message while work
 * runs. Cover adds it to the target's parent, sizes and places it to match, and follows the
 * target's moves and resizes through two event handlers. UnCover unhooks those handlers and takes
 * it back out of the parent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LorsaNor.Controls
{
    public partial class ActivityCover : UserControl
    {
        private Control ControlBeingCovered = null;

        public ActivityCover()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Takes on the target's size and location before it is added to the same parent, so both
        /// controls share that parent's coordinates. With a null target, only the animation and
        /// message are set.
        /// </summary>
        public void Cover(Control ControlToCover, string Message)
        {
            ControlBeingCovered = ControlToCover;
            if (ControlBeingCovered!=null)
            {
                ControlBeingCovered.LocationChanged += new EventHandler(ControlToCover_LocationChanged);
                ControlBeingCovered.SizeChanged += new EventHandler(ControlToCover_SizeChanged);
                CoveredControlChanged();
                Control Parent = ControlBeingCovered.Parent;
                if (Parent!=null)
                {
                    Parent.Controls.Add(this);
                    this.BringToFront();
                }
            }

            activityIndicator1.StartAnimation();           
            labelMessage.Text = Message;
        }

        /// <summary>
        /// Called on every move or resize of the target, and it brings the cover to the front again
        /// so it stays above the target.
        /// </summary>
        private void CoveredControlChanged()
        {
            if (ControlBeingCovered!=null)
            {
                this.Size = ControlBeingCovered.Size;
                this.Location = ControlBeingCovered.Location;

                this.BringToFront();
            }
        }

        private void ControlToCover_LocationChanged(object sender, EventArgs e)
        {
            CoveredControlChanged();
        }

        private void ControlToCover_SizeChanged(object sender, EventArgs e)
        {
            CoveredControlChanged();
        }

        public void UnCover()
        {
            if (ControlBeingCovered != null)
            {
                // Fresh delegates still unsubscribe here, because .NET compares delegates by
                // target object and method.
                ControlBeingCovered.LocationChanged -= new EventHandler(ControlToCover_LocationChanged);
                ControlBeingCovered.SizeChanged -= new EventHandler(ControlToCover_SizeChanged);

                Control Parent = ControlBeingCovered.Parent;
                if (Parent != null)
                {
                    Parent.Controls.Remove(this);
                }
            }
        }


    }
}
