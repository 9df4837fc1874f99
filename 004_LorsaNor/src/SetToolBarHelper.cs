/*
 * Adjusts toolbar items. ConfigureProfileProjectLabel turns a label into a bold title naming the
 * edit target, with its image shown only when that target is locked. Set switches a batch of
 * toolbar items between image-only and image-with-text according to a user setting.
 */
using LADRlib;
using LADRlib.Misc;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace LorsaNor
{
    namespace Helpers
    {
        public static class SetToolbarHelper
        {
            public static void ConfigureProfileProjectLabel(ToolStripItem TheTSI, Profile FormProfile, Project FormProject, LADRlib.Misc.Target EditingTarget)
            {
                // Creates a new 12 pt bold font in the item's current font family. The label text
                // is the enum name of EditingTarget.
                TheTSI.Font = new System.Drawing.Font(TheTSI.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
                TheTSI.Text = EditingTarget.ToString();
                // Only the Profile and Project cases change DisplayStyle; any other target leaves
                // it as it was. The object for the chosen target must be non-null, because its
                // Pass is read.
                switch (EditingTarget)
                {
                    case Target.Profile:
                        if (FormProfile.Pass.Locked)
                        {
                            TheTSI.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                        }
                        else
                        {
                            TheTSI.DisplayStyle = ToolStripItemDisplayStyle.Text;
                        }
                        break;
                    case Target.Project:
                        if (FormProject.Pass.Locked)
                        {
                            TheTSI.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                        }
                        else
                        {
                            TheTSI.DisplayStyle = ToolStripItemDisplayStyle.Text;
                        }
                        break;
                }
            }

            /// <summary>
            /// Sets appearance of various form objects from the list, if they are a toolstrip object.
            /// </summary>
            /// <param name="ToolBarControls"></param>
            public static void Set(List<object> ToolBarControls)
            {
                foreach (object o in ToolBarControls)
                {
                    // Get the derived toolstrip object if applicable
                    ToolStripItem TheItem = o as ToolStripItem;
                    // Objects that are not ToolStripItems are skipped. With text shown, the
                    // tooltip is cleared; in image-only mode, the item's text becomes its tooltip.
                    // AutoToolTip is off in both modes, so ToolTipText is what appears.
                    if (TheItem != null)
                    {
                        if (LorsaNor_Settings.Default.AllFormsShowTextAndIcons)
                        {
                            TheItem.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                            TheItem.AutoToolTip = false;
                            TheItem.ToolTipText = "";
                        }
                        else
                        {
                            TheItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
                            TheItem.AutoToolTip = false;
                            TheItem.ToolTipText = TheItem.Text;
                        }
                    }
                }
            }


        }
    }
}
