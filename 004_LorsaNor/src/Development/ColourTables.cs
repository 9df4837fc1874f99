/*
 * Shows a read-only table with one row per mass defined in the software's default mass
 * colouration, comparing that mass's display colour from three sources: software defaults, the
 * current profile and the current project. The constructor captures the three colourations, gives
 * the list view the default masses as its rows, and installs a text getter and an image getter for
 * each colour column. Masses that exist only in the profile or the project get no row. All three
 * image getters fill one shared 16x16 image list, keyed by colour string, so a colour that appears
 * in several cells or columns is drawn once and reused.
 */
using System;
using LADRlib.Misc;
using LADRlib.Plotting;
using LADRlib.Chem;
using BrightIdeasSoftware;
using Drawing = System.Drawing;
using WinForms = System.Windows.Forms;
using System.Windows.Forms;

namespace LorsaNor.Development {
    public partial class ColourTables : Form {
        /// <summary>
        /// Row source and the "Software Defaults" column; the other two fields feed the profile and
        /// project columns, looked up by the same isotope.
        /// </summary>
        MassColouration DefaultMassColours;
        MassColouration ProfileMassColours;
        MassColouration ProjectMassColours;

        /// <summary>
        /// When true, each colour cell shows the colour's extended string form followed by its HSL
        /// conversion instead of the plain colour string.
        /// </summary>
        bool ShowExtendedColourInformation = false;

        public ColourTables(LADRlib.Profile CurrentProfile, LADRlib.Project CurrentProject) {
            InitializeComponent();

            DefaultMassColours = LADRlib.LADRlibSystem.SystemConfig.GetDefaultMassColouration();
            ProfileMassColours = CurrentProfile.MassPlottingParams;
            ProjectMassColours = CurrentProject.MassPlottingParams;

            // SetObjects runs before any getter is assigned, so the rows are built again in the
            // Load handler once every getter is in place.
            this.objectListView1.SetObjects(DefaultMassColours.GetDefinedMasses());

            // Each row object is an Isotope, and the mass cell shows its string form; the designer
            // marks this column as not editable.
            this.olvcMass.AspectGetter = delegate (object x) {
                return ((Isotope)x).ToString();
            };

            // The cell text is the colour looked up for this isotope in the software defaults,
            // plain or extended depending on the flag.
            this.olvcColourSoftware.AspectGetter = delegate (object x) {
                Isotope I = (Isotope)x;
                Colour col = DefaultMassColours.GetPlotProperties(I).DisplayColour;
                if (ShowExtendedColourInformation) {
                    return col.ToString(true) + " / " + ColourHelper.RGB2HSL(col);
                }
                else {
                    return col.ToString();
                }
            };

            // Returns an image-list key for the colour swatch, or -1 for no image while the
            // control has no containing form, or while that form is disposing, disposed or has no
            // window handle, so no image list is created or filled then.
            this.olvcColourSoftware.ImageGetter = delegate (object x) {
                Isotope I = (Isotope)x;
                Colour col = DefaultMassColours.GetPlotProperties(I).DisplayColour;

                if (this.FindForm() == null) { // not on the screen
                    return -1;
                }

                if (this.FindForm().Disposing || this.FindForm().IsDisposed || !this.FindForm().IsHandleCreated) // is disposing or disposed
                {
                    return -1;
                }

                // The key is the plain colour string, so identical colours share one swatch. For
                // example, if the default and profile colours match, the first getter to run adds
                // the image and the other finds it already present.
                String keyString = col.ToString();
                // The image list is created lazily by whichever of the three getters runs first,
                // at 16x16 with 32-bit colour; the swatch size is read back from it below.
                if (objectListView1.SmallImageList == null) {
                    objectListView1.SmallImageList = new ImageList();
                    objectListView1.SmallImageList.ImageSize = new Drawing.Size(16, 16);
                    objectListView1.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
                }

                bool ImageIsNew = false;
                try {
                    // A count of zero short-circuits the key lookup. If the lookup throws, the
                    // image is treated as present, so no add is tried.
                    ImageIsNew = objectListView1.SmallImageList.Images.Count <= 0 || !objectListView1.SmallImageList.Images.ContainsKey(keyString);
                }
                catch {
                    ImageIsNew = false;
                }

                if (ImageIsNew) {
                    Drawing.Image img = Swatches.ColourSwatch(col.ToNativeObject(), objectListView1.SmallImageList.ImageSize.Width, objectListView1.SmallImageList.ImageSize.Height);
                    // A failed add is ignored and the key is still returned.
                    try {
                        objectListView1.SmallImageList.Images.Add(keyString, img); // add the image to the list                                                                                        
                    }
                    catch {

                    }
                }

                return keyString;
            };

            // Same as the software column, but reads the current profile's colouration.
            this.olvcColourProfile.AspectGetter = delegate (object x) {
                Isotope I = (Isotope)x;
                Colour col = ProfileMassColours.GetPlotProperties(I).DisplayColour;
                if (ShowExtendedColourInformation) {
                    return col.ToString(true) + " / " + ColourHelper.RGB2HSL(col);
                }
                else {
                    return col.ToString();
                }
            };

            // Same checks and shared image list as the software column's image getter, with the
            // colour taken from the profile.
            this.olvcColourProfile.ImageGetter = delegate (object x) {
                Isotope I = (Isotope)x;
                Colour col = ProfileMassColours.GetPlotProperties(I).DisplayColour;

                if (this.FindForm() == null) { // not on the screen
                    return -1;
                }

                if (this.FindForm().Disposing || this.FindForm().IsDisposed || !this.FindForm().IsHandleCreated) // is disposing or disposed
                {
                    return -1;
                }

                String keyString = col.ToString();
                if (objectListView1.SmallImageList == null) {
                    objectListView1.SmallImageList = new ImageList();
                    objectListView1.SmallImageList.ImageSize = new Drawing.Size(16, 16);
                    objectListView1.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
                }

                bool ImageIsNew = false;
                try {
                    ImageIsNew = objectListView1.SmallImageList.Images.Count <= 0 || !objectListView1.SmallImageList.Images.ContainsKey(keyString);
                }
                catch {
                    ImageIsNew = false;
                }

                if (ImageIsNew) {
                    Drawing.Image img = Swatches.ColourSwatch(col.ToNativeObject(), objectListView1.SmallImageList.ImageSize.Width, objectListView1.SmallImageList.ImageSize.Height);
                    try {
                        objectListView1.SmallImageList.Images.Add(keyString, img); // add the image to the list                                                                                        
                    }
                    catch {

                    }
                }

                return keyString;
            };

            // Same as the software column, but reads the current project's colouration.
            this.olvcColourProject.AspectGetter = delegate (object x) {
                Isotope I = (Isotope)x;
                Colour col = ProjectMassColours.GetPlotProperties(I).DisplayColour;
                if (ShowExtendedColourInformation) {
                    return col.ToString(true) + " / " + ColourHelper.RGB2HSL(col);
                }
                else {
                    return col.ToString();
                }
            };

            // Same checks and shared image list as the software column's image getter, with the
            // colour taken from the project.
            this.olvcColourProject.ImageGetter = delegate (object x) {
                Isotope I = (Isotope)x;
                Colour col = ProjectMassColours.GetPlotProperties(I).DisplayColour;

                if (this.FindForm() == null) { // not on the screen
                    return -1;
                }

                if (this.FindForm().Disposing || this.FindForm().IsDisposed || !this.FindForm().IsHandleCreated) // is disposing or disposed
                {
                    return -1;
                }

                String keyString = col.ToString();
                if (objectListView1.SmallImageList == null) {
                    objectListView1.SmallImageList = new ImageList();
                    objectListView1.SmallImageList.ImageSize = new Drawing.Size(16, 16);
                    objectListView1.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
                }

                bool ImageIsNew = false;
                try {
                    ImageIsNew = objectListView1.SmallImageList.Images.Count <= 0 || !objectListView1.SmallImageList.Images.ContainsKey(keyString);
                }
                catch {
                    ImageIsNew = false;
                }

                if (ImageIsNew) {
                    Drawing.Image img = Swatches.ColourSwatch(col.ToNativeObject(), objectListView1.SmallImageList.ImageSize.Width, objectListView1.SmallImageList.ImageSize.Height);
                    try {
                        objectListView1.SmallImageList.Images.Add(keyString, img); // add the image to the list                                                                                        
                    }
                    catch {

                    }
                }

                return keyString;
            };
        }

        /// <summary>
        /// Rebuilds the rows after the constructor has assigned all getters, so every cell's text
        /// and swatch come from them.
        /// </summary>
        private void ColourTables_Load(object sender, EventArgs e) {
            objectListView1.BuildList();
        }
    }
}
