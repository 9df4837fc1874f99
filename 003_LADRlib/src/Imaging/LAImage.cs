using LADRlib.Analysis;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LADRlib.Imaging
{
    /// <summary>
    /// Defines an Image
    /// </summary>
    [Serializable]
    public class LAImage 
    {
        /// <summary>
        /// The Aspect properties return counts and lists as strings, so they read from ImageData
        /// and ImageQuant on every call and are never stored separately.
        /// </summary>
        public string AspectNumRows { get { return ImageData.AnalysisHashCodes.Count.ToString(); } }
        public string AspectNumQSs { get { return ImageQuant.AvailableQSs.Count.ToString(); } }
        public string AspectQSs { get { return String.Join(", ", ImageQuant.AvailableQSs); } }

        /// <summary>
        /// An auto-generated key to uniquely identify this item.
        /// </summary>
        public string GUID = System.Guid.NewGuid().ToString();

        /// <summary>
        /// Name and Comment are plain text copied as-is by Clone; only GUID is generated, once per
        /// new instance.
        /// </summary>
        public string Name = "New Image";
        public string Comment = "";

        public LAImageData ImageData = new LAImageData();
        public LAImageGeometry ImageGeometry = new LAImageGeometry();
        public LAImageQuant ImageQuant = new LAImageQuant();
        public LAImageProcessing ImageProcessing = new LAImageProcessing();
        public LAImageDisplay ImageDisplay = new LAImageDisplay();


        /// <summary>
        /// Standard Constructor
        /// </summary>
        public LAImage() { }

        /// <summary>
        /// Cloning Constructor
        /// </summary>
        /// <returns></returns>
        public LAImage Clone()
        {
            LAImage ReturnImage = new LAImage();
            // The clone keeps the same GUID, so the copy and the source compare as the same item
            // by key.
            ReturnImage.GUID = this.GUID;
            ReturnImage.Name = this.Name;
            ReturnImage.Comment = this.Comment;
            // Each part is cloned only when present, so a null part in the source leaves the fresh
            // default part in the copy rather than a null.
            if (this.ImageData != null) { ReturnImage.ImageData = this.ImageData.Clone(); }
            if (this.ImageGeometry != null) { ReturnImage.ImageGeometry = this.ImageGeometry.Clone(); }
            if (this.ImageQuant != null) { ReturnImage.ImageQuant = this.ImageQuant.Clone(); }
            if (this.ImageProcessing != null) { ReturnImage.ImageProcessing = this.ImageProcessing.Clone(); }
            if (this.ImageDisplay != null) { ReturnImage.ImageDisplay = this.ImageDisplay.Clone(); }
            return ReturnImage;
        }

        /// <summary>
        /// Imaging constructor
        /// </summary>
        /// <param name="WorkingProfile"></param>
        /// <param name="WorkingProject"></param>
        public LAImage(Profile WorkingProfile, Project WorkingProject)
        {
            //Deterimine defaults for quantification
            if (WorkingProject.QuantificationSetups.QuantSetups.Count == 1)
            {
                //Auto and single are the same in this case.
                ImageQuant.QuantStyle = LAImageQuantStyle.QuantStyle.Single;
                // With exactly one setup it is added whether or not its applicability is
                // effective, unlike the multi-setup branch below.
                ImageQuant.AvailableQSs.Add(WorkingProject.QuantificationSetups.QuantSetups[0].UniqueName);
            }
            else
            {
                foreach (QuantSetup QS in WorkingProject.QuantificationSetups.QuantSetups)
                {
                    if (QS.Applicability.IsEffective())
                    {
                        ImageQuant.AvailableQSs.Add(QS.UniqueName);
                    }
                }

                // If no setup is effective, AvailableQSs stays empty and QuantStyle keeps whatever
                // default ImageQuant was built with.
                if (ImageQuant.AvailableQSs.Count > 0)
                {
                    ImageQuant.QuantStyle = LAImageQuantStyle.QuantStyle.Automatic;
                }
            }


            //Fill in output results for the image
            if (WorkingProject.QuantificationSetups.AnyQuantTraceElements())
            {
                //Add display settings for all the trace elements in the list of masses
                foreach (Chem.Isotope I in WorkingProject.ProjectData.ListOfMasses)
                {
                    // Trace-element outputs exist only when some setup quantifies trace elements;
                    // otherwise masses get no display settings here.
                    MassRatioResultKey MRRK = new MassRatioResultKey(I);
                    // Adding without a check is used only during construction, when the display
                    // settings are still fresh; later updates go through GetOrAddDisplaySettings.
                    ImageDisplay.AddDisplaySettingsWithoutCheck(MRRK);
                }
            }

            //Add display settings for all the UPb Ratios
            foreach (Analysis.RadiogenicDating.RadiogenicRatio UPbRatio in WorkingProject.QuantificationSetups.GetAllUPbRatios())
            {
                MassRatioResultKey MRRK = UPbRatio.GetRatioResultKey();
                ImageDisplay.AddDisplaySettingsWithoutCheck(MRRK);
            }

            //Add quantified ratios
            foreach (Analysis.QuantifiedRatio QRatio in WorkingProject.QuantificationSetups.GetAllQuantRatios())
            {
                MassRatioResultKey MRRK = QRatio.GetRatioResultKey();
                ImageDisplay.AddDisplaySettingsWithoutCheck(MRRK);
            }
        }

        /// <summary>
        /// Configures the image to be consistent with the project settings
        /// </summary>
        public void EnsureImageIsConsistentWithProject(Project WorkingProject)
        {
            //Ensure Display settings exist for Trace Elements
            List<LAImageDisplayOutput> NewOutputSettings = new List<LAImageDisplayOutput>();
            // The same three sources as the constructor are walked, so a reconciled image holds
            // exactly the outputs a new image would get.
            if (WorkingProject.QuantificationSetups.AnyQuantTraceElements())
            {
                foreach (Chem.Isotope I in WorkingProject.ProjectData.ListOfMasses)
                {
                    MassRatioResultKey MRRK = new MassRatioResultKey(I);
                    // Existing settings are reused so user display choices for a key survive; only
                    // missing keys get new entries.
                    LAImageDisplayOutput ImgOut = ImageDisplay.GetOrAddDisplaySettings(MRRK);
                    NewOutputSettings.Add(ImgOut);

                }
            }

            //Ensure display settings exist for Isotope Ratios
            foreach (Analysis.RadiogenicDating.RadiogenicRatio UPbRatio in WorkingProject.QuantificationSetups.GetAllUPbRatios())
            {
                MassRatioResultKey MRRK = UPbRatio.GetRatioResultKey();
                LAImageDisplayOutput ImgOut = ImageDisplay.GetOrAddDisplaySettings(MRRK);
                NewOutputSettings.Add(ImgOut);
            }

            //Ensure display settings exist for all quantified ratios
            foreach (Analysis.QuantifiedRatio QRatio in WorkingProject.QuantificationSetups.GetAllQuantRatios())
            {
                MassRatioResultKey MRRK = QRatio.GetRatioResultKey();
                LAImageDisplayOutput ImgOut = ImageDisplay.GetOrAddDisplaySettings(MRRK);
                NewOutputSettings.Add(ImgOut);
            }


            //Remove preexisting references and replace with new unique and sorted list

            ImageDisplay.OutputSettings.Clear();
            // Clearing then refilling drops settings whose keys no longer come from the project;
            // the list is rebuilt in the order above and then sorted.
            ImageDisplay.OutputSettings.AddRange(NewOutputSettings);
            ImageDisplay.OutputSettings.Sort();
        }
      
    }// end class
}// end namespace
