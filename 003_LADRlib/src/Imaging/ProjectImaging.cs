using System;
using System.Collections.Generic;

namespace LADRlib.Imaging
{
    /// <summary>
    /// Stores a list of images geared towards imaging approaches that rely on a single measuring method to scan across a sample in a
    /// manner that makes the data amenable to 2D image type visualization. The images are not stored as bitmaps, but rather as a list
    /// of objects.  This approach is better for providing a full flexibility with measurement results, thresholding, calibration assessment
    /// filtering, and plot/figure generation.  
    /// </summary>
    [Serializable]
    public class ProjectImaging
    {
        /// <summary>
        /// Each image is an independent object list rather than a bitmap; the list is replaced
        /// wholesale by Clone below, never shared.
        /// </summary>
        public List<LAImage> ImageList = new List<LAImage>();

        public ProjectImaging() {}

        /// <summary>
        /// Creates a deep clone of the contents of the ProjectImaging object
        /// </summary>
        /// <returns></returns>
        public ProjectImaging Clone()
        {
            ProjectImaging ClonedOutput = new ProjectImaging();

            // A null list, as after some deserialization, yields an empty clone instead of
            // throwing.
            if (ImageList != null)
            {
                foreach (var item in ImageList)
                {
                    // Each image is cloned individually, so edits to the copy never reach images
                    // in this project.
                    ClonedOutput.ImageList.Add(item.Clone());
                }
            }

            return ClonedOutput;

        }

    }
}
