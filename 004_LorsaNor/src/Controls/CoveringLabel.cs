/*
 * A label that hides another control behind a message by taking its parent, size and position and
 * keeping in front of it. Cover records the target, follows its move and resize events, then joins
 * the target's parent; UnCover drops those handlers and leaves the parent again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LorsaNor.Controls {
    class CoveringLabel : Label {
        Control ControlBeingCovered;

        public CoveringLabel() :base() {
            // AutoSize is turned off so the label keeps the covered control's size instead of
            // shrinking to fit its text.
            this.AutoSize = false;
            this.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.Text = "Please Wait...";
        }

        public void Cover(Control ControlToCover, string Message) {
            ControlBeingCovered = ControlToCover;
            if (ControlBeingCovered != null) {
                ControlBeingCovered.LocationChanged += ControlToCover_LocationChanged;
                ControlBeingCovered.SizeChanged += ControlToCover_SizeChanged;
                // Copying the target's location works because the label is added to the same
                // parent, so both share one coordinate space.
                CoveredControlChanged();
                Control c = ControlBeingCovered.Parent;
                if (c != null) {
                    c.Controls.Add(this);
                    this.BringToFront();
                }
            }
            // With a null target only the text changes and the label is never shown.
            this.Text = Message;
        }

        void CoveredControlChanged() {
            if (ControlBeingCovered != null) {
                this.Size = ControlBeingCovered.Size;
                this.Location = ControlBeingCovered.Location;
                // Raised again after each move or resize so the label stays above the target.
                this.BringToFront();
            }
        }

        void ControlToCover_LocationChanged(object sender, EventArgs e) {
            CoveredControlChanged();
        }

        void ControlToCover_SizeChanged(object sender, EventArgs e) {
            CoveredControlChanged();
        }

        public void UnCover() {
            if (ControlBeingCovered != null) {
                ControlBeingCovered.LocationChanged -= ControlToCover_LocationChanged;
                ControlBeingCovered.SizeChanged -= ControlToCover_SizeChanged;
                Control c = ControlBeingCovered.Parent;
                if (c != null) {
                    c.Controls.Remove(this);
                }
            }
        }
    }
}
