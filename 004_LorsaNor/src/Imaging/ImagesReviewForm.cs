/*
 * Lets the user browse the project's images and preview each one as summed data or as a single
 * mass, then save, cancel or revert the form. InitForm refills the Show choices and the image
 * list, then (re)attaches both controls to SubControl_WasEdited, so any change of image or mass
 * redraws through UpdateGUI. UpdateGUI maps the chosen entry back to a mass and asks
 * ImageConfigurator.Render for a bitmap. Saving checks the log book only when the project has data
 * points, then clears cached and summed data before SaveForm.
 */
using LADRlib;
using LADRlib.Chem;
using LADRlib.Imaging;
using LorsaNor.Helpers;
using LorsaNor.Help;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorsaNor.Imaging
{
    public partial class ImagesReviewForm : LorsaNorForm
    {
        private bool AutoScaleChart = true;

        #region Construction/destruction

        public ImagesReviewForm(Profile WorkingProfile, Project WorkingProject)
        {
            InitializeComponent();

            EstablishProfileAndProject(WorkingProfile, WorkingProject, FormCloningLevel.Project_ProfileNone);
        }

        void SubControl_WasEdited(object sender, EventArgs e)
        {
            UpdateGUI();
        }

        public override void InitForm()
        {
            // While appearance settings are being restored, the controls are left untouched.
            if (AllFormSettingsBootstrap.RestoringAppearance)
            {
                return;
            }
            // Unhooked while refilled, so the image is drawn once, from the final choices.
            tscbShow.SelectedIndexChanged -= SubControl_WasEdited;
            olvImages.SelectionChanged -= SubControl_WasEdited;
            tscbShow.Items.Clear();
            // Index 0 is always "Sum Data", so entry i stands for ListOfMasses[i - 1]; UpdateGUI
            // depends on this order.
            tscbShow.Items.Add("Sum Data");
            foreach (Isotope Mass in FormProject.ProjectData.ListOfMasses)
            {
                tscbShow.Items.Add(Mass.ToString());
            }
            tscbShow.SelectedIndex = 0;
            olvImages.SetObjects(FormProject.Images.ImageList);
            // With an empty list nothing is selected, so UpdateGUI shows the no-images message
            // instead of a drawing.
            if (FormProject.Images.ImageList.Count > 0)
            {
                olvImages.SelectedIndex = 0;
            }
            tscbShow.SelectedIndexChanged += SubControl_WasEdited;
            olvImages.SelectionChanged += SubControl_WasEdited;
        }

        /// <summary>
        /// Draws the chosen image of the summed data or of one mass, as the Images step previews
        /// it, fitted to the viewer.
        /// </summary>
        public override void UpdateGUI()
        {
            if (AllFormSettingsBootstrap.RestoringAppearance)
            {
                return;
            }
            LAImage Image = olvImages.SelectedObject as LAImage;
            if (Image == null)
            {
                // An empty project and an unselected image get different messages.
                simpleImageViewer1.SetErrorMessage(FormProject.Images.ImageList.Count == 0 ? "The project has no images yet: make them in the Images step." : "Choose an image.");
                return;
            }
            // For example, with masses [A, B] and index 2 chosen, the mass is ListOfMasses[1] = B;
            // index 0 passes null, meaning the summed data.
            Isotope Mass = tscbShow.SelectedIndex > 0 ? FormProject.ProjectData.ListOfMasses[tscbShow.SelectedIndex - 1] : null;
            string Message;
            // A null bitmap comes back with the reason in Message, which is shown in place of an
            // image.
            Bitmap Drawn = ImageConfigurator.Render(FormProject, Image, Mass, out Message);
            if (Drawn == null)
            {
                simpleImageViewer1.SetErrorMessage(Message);
                return;
            }
            simpleImageViewer1.SetImage(Drawn);
            simpleImageViewer1.FitToImage();
        }
        #endregion

        #region Button handling

        private void ClickButtonSave(object sender, EventArgs e)
        {
            // With no data points the log book checks are skipped and the form saves directly.
            if (FormProject.ProjectData.NumDataPoints>0)
            {
                // A false result means some entries lie outside the source files' time range; the
                // user must answer Yes before they are truncated, otherwise nothing is saved.
                if (!FormProject.UpdateLogBookFlags())
                {
                    if (MessageBox.Show(this, "Some Log Book entries fall outside the time range of the source data files." + Environment.NewLine + Environment.NewLine + "They will be automatically truncated, or removed, if you proceed." + Environment.NewLine + Environment.NewLine + "Do you want to proceed?", "Log Book Problem", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        return;
                    }

                    FormProject.TruncateLogBookEntriesToFileEntries();
                }

                if (!FormProject.LogBookLedger.IsLogbookValid())
                {
                    // An invalid log book is only logged and the save is abandoned, leaving the
                    // form open.
                    FormProject.AddToActionLog(LADRlib.ActionLog.ErrorLevel.Lv2_Error, "Log book is not valid.\n\nMust contain at least one entry, and one calibration standard.");
                    return;
                }
            }

            // Cached log book data and summed data are dropped before saving.
            FormProject.LogBookLedger.ClearCaches();
            FormProject.ClearSummedData();
            SaveForm();
        }

        private void ClickButtonCancel(object sender, EventArgs e)
        {
            CancelForm();
        }

        private void ClickButtonRevert(object sender, EventArgs e)
        {
            // Chart autoscaling is switched back on before the form's state is reverted.
            AutoScaleChart = true;
            RevertForm();
        }

        private void tsbFormHelp_Click(object sender, EventArgs e)
        {
            Help.Help.ShowPDF(Help.Help.GetFilePath_Manual(), Help.Help.GetPageNumber(HelpChapter.LogBook));
        }
        #endregion
    }
}
