/*
 * Declares the handler delegate for selection events raised with OLVTrackerSelectionEventArgs.
 */
using BrightIdeasSoftware;

namespace LorsaNor.Helpers
{
    public delegate void OLVTrackerSelectionEventHandler(object sender, OLVTrackerSelectionEventArgs e);
}
