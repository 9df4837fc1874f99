/*
 * Shows the project's images in a list on the left and edits the selected one in an
 * ImageConfigurator on the right. InitControl must run first: it stores the profile and project
 * and fills the preview combo. UpdateGUI then rebinds the list to the project's image list and
 * passes the selected image and preview mass to the configurator. Toolbar actions and configurator
 * edits change the project and then call OnWasEdited. Once FormSavingAndClosing has run,
 * InitControl, UpdateGUI and UpdateObjects return at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LADRlib;
using LADRlib.Chem;
using LADRlib.Imaging;

namespace LorsaNor.Imaging
{
    public partial class ImagesSetupPanel : UserControl
    {
        public event EventHandler WasEdited;
        /// <summary>
        /// If no one listens to WasEdited, the panel refreshes itself with UpdateGUI. If there are
        /// listeners, refreshing is left to them.
        /// </summary>
        public void OnWasEdited()
        {
            if (WasEdited != null)
            {
                WasEdited(this, System.EventArgs.Empty);
            } else
            { UpdateGUI(); }
        }

        private string ImageKeyOK = "IMAGE_KEY_OK";
        private string ImageKeyNotOK = "IMAGE_KEY_NOTOK";

        public ImagesSetupPanel()
        {
            InitializeComponent();
            // Edits made inside the configurator go up through the same OnWasEdited path that the
            // toolbar buttons use.
            this.imageConfigurator1.WasEdited += SubControl_WasEdited;
            ResizeRedraw = true;
            DoubleBuffered = true;
        }

        private void SubControl_WasEdited(object sender, EventArgs e)
        {
            OnWasEdited();
        }

        public Project WorkingProject;
        public Profile WorkingProfile;
        /// <summary>
        /// Set once by FormSavingAndClosing and never cleared in this class, so after that point
        /// the panel ignores later initialization and refresh calls.
        /// </summary>
        bool IsFormSavingAndClosing = false;
        /// <summary>
        /// True only while InitControl runs, so UpdateGUI returns early until both working objects
        /// and the combo are ready.
        /// </summary>
        bool ControlBeingInitialized = false;

        public void FormSavingAndClosing()
        {
            IsFormSavingAndClosing = true;
            UpdateObjects();
            imageConfigurator1.FormSavingAndClosing();
            olvImageList.FinishCellEdit(false);
        }

        public void InitControl(Profile _WorkingProfile, Project _WorkingProject)
        {
            if (IsFormSavingAndClosing) return;
            ControlBeingInitialized = true;
            WorkingProfile = _WorkingProfile;
            WorkingProject = _WorkingProject;

            // The handler is detached while the items are rebuilt, so Clear, Add and setting
            // SelectedIndex to 0 do not run UpdateGUI halfway through initialization. It is
            // reattached afterwards.
            tscbPreviewMass.SelectedIndexChanged -= TscbPreviewMass_SelectedIndexChanged;
            tscbPreviewMass.Items.Clear();
            // Index 0 is always the summed data, and index k > 0 maps to ListOfMasses[k-1]. For
            // example, with masses [A, B] the items are "Sum Data", "A", "B", and index 2 selects
            // ListOfMasses[1], which is B.
            tscbPreviewMass.Items.Add("Sum Data");
            foreach (var i in WorkingProject.ProjectData.ListOfMasses)
            {
                tscbPreviewMass.Items.Add(i.ToString());
            }
            tscbPreviewMass.SelectedIndex = 0;
            tscbPreviewMass.SelectedIndexChanged += TscbPreviewMass_SelectedIndexChanged;
            imageConfigurator1.InitControl(WorkingProfile, WorkingProject);
            ControlBeingInitialized = false;
        }

        private void TscbPreviewMass_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        private void WireTableEvents()
        {
            // Unwiring first means repeated calls never attach the SelectionChanged handler twice.
            UnWireTableEvents();
            this.olvImageList.SelectionChanged += OlvImageList_SelectionChanged;
        }

        private void UnWireTableEvents()
        {
            this.olvImageList.SelectionChanged -= OlvImageList_SelectionChanged;
        }

        public void UpdateGUI()
        {
            if (IsFormSavingAndClosing) return;
            if (ControlBeingInitialized) return;
            LayoutGUI();
            if (this.FindForm() == null || this.FindForm().IsDisposed || this.FindForm().Disposing) return;
            if (WorkingProject == null) return;
            if (this.Disposing || this.IsDisposed || this == null) return;

            // Selection changes caused by rebinding must not reach the handler, because the
            // configurator is updated explicitly just below.
            UnWireTableEvents();
            olvImageList.SetObjects(WorkingProject.Images.ImageList, true);
            WireTableEvents();

            if (olvImageList.SelectedObject != null)
            {
                imageConfigurator1.WorkingImage = (LAImage)olvImageList.SelectedObject;
            } else
            {
                imageConfigurator1.WorkingImage = null;
            }
            // Index 0 means no single mass, so PreviewMass is null. Any other index is shifted
            // down by one into ListOfMasses.
            if (tscbPreviewMass.SelectedIndex == 0)
            {
                imageConfigurator1.PreviewMass = null;
            } else
            {
                imageConfigurator1.PreviewMass = WorkingProject.ProjectData.ListOfMasses[tscbPreviewMass.SelectedIndex - 1];
            }
            imageConfigurator1.UpdateGUI();            
        }

        private void OlvImageList_SelectionChanged(object sender, EventArgs e)
        {
            if (olvImageList.SelectedObject != null)
            {
                LAImage img = olvImageList.SelectedObject as LAImage;
                // The configurator is reassigned and redrawn only when the selection really points
                // to a different image, which avoids needless redraws.
                if (imageConfigurator1.WorkingImage != img)
                {
                    imageConfigurator1.WorkingImage = img;
                    imageConfigurator1.UpdateGUI();
                }
            }
            else
            {
                if (imageConfigurator1.WorkingImage != null)
                {
                    imageConfigurator1.WorkingImage = null;
                    imageConfigurator1.UpdateGUI();
                }
            }
        }

        private void tsbAutoSingle_Click(object sender, EventArgs e)
        {
            WorkingProject.CreateSingleMap();
            OnWasEdited();
        }

        private void tsbAutoSamples_Click(object sender, EventArgs e)
        {
            WorkingProject.CreateMapsFromSamples();
            OnWasEdited();
        }

        private void tsbAdd_Click(object sender, EventArgs e)
        {
            LAImage img = new LAImage();
            // A new, blank image is added at the end of the project's image list.
            WorkingProject.Images.ImageList.Add(img);
            OnWasEdited();
        }

        private void tsbDelete_Click(object sender, EventArgs e)
        {
            foreach (var o in olvImageList.SelectedObjects)
            {
                WorkingProject.Images.ImageList.Remove(o as LAImage);
            }
            OnWasEdited();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape clears the selection only when the list has focus and no cell is being
            // edited. Returning true consumes the key.
            if (keyData == Keys.Escape && olvImageList.Focused && olvImageList.SelectedObjects.Count > 0 && !olvImageList.IsCellEditing)
            {
                olvImageList.SelectedObjects = null;
                return true;
            }
            // The Delete key acts like the Delete button only if the system option named here is
            // true.
            if (keyData == Keys.Delete && olvImageList.Focused && olvImageList.SelectedObjects.Count > 0 && !olvImageList.IsCellEditing && LADRlib.LADRlibSystem.SystemConfig.Options.GetOption("Program.AllowDeleteKeyToDeleteFromLists").BooleanValue)
            {
                tsbDelete_Click(null, EventArgs.Empty);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        private void UpdateObjects()
        {
            if (IsFormSavingAndClosing) return;
            OnWasEdited();
        }

        public void LayoutGUI()
        {
            if (this.Disposing || this.IsDisposed) return;
        }

        private void tsbExportAll_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Only the folder of the chosen file name is used. The file name itself is
                // ignored.
                string directory = Path.GetDirectoryName(saveFileDialog1.FileName);
                foreach (var img in WorkingProject.Images.ImageList)
                {
                    olvImageList.SelectedObject = img;
                    // Each image gets its own subfolder named after the image and its upper-cased
                    // GlobalScale in brackets. For example, an image "Map1" with scale text
                    // "linear" gets the folder "Map1 [LINEAR]".
                    string subfolder = Path.Combine(directory, img.Name + " [" + img.ImageDisplay.GlobalScale.ToString().ToUpperInvariant() + "]");
                    if (!Directory.Exists(subfolder)) Directory.CreateDirectory(subfolder);

                    for (int i = 0; i < tscbPreviewMass.Items.Count; i++)
                    {
                        // A change of index runs the combo handler, and through it UpdateGUI,
                        // which loads the selected image and this preview mass into the
                        // configurator before the view is fitted and saved.
                        tscbPreviewMass.SelectedIndex = i;
                        imageConfigurator1.simpleImageViewer1.FitToImage();
                        // Each PNG is named after the combo text, for example "Sum Data.png" or
                        // one file for each mass.
                        string fullname = Path.Combine(subfolder, tscbPreviewMass.Text + ".png");
                        imageConfigurator1.simpleImageViewer1.SaveToFile(fullname);
                    }
                }

            }
        }
    }
}
