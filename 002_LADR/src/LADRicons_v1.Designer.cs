using System.Drawing;
using System.Resources;

namespace LADR
{
    /// <summary>
    /// The icons of LADRicons_v1.resx, as Bitmaps.
    /// </summary>
    internal class LADRicons_v1
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("LADR.LADRicons_v1", typeof(LADRicons_v1).Assembly);
                }
                return resourceMan;
            }
        }

        private static Bitmap Get(string Name)
        {
            return (Bitmap)ResourceManager.GetObject(Name);
        }

        internal static Bitmap FileOpen_32 => Get(nameof(FileOpen_32));
        internal static Bitmap FileSaveAs_32 => Get(nameof(FileSaveAs_32));
        internal static Bitmap FileSave_32 => Get(nameof(FileSave_32));
        internal static Bitmap FileTypePFL_32 => Get(nameof(FileTypePFL_32));
        internal static Bitmap FileType_LA_32 => Get(nameof(FileType_LA_32));
        internal static Bitmap Help_32 => Get(nameof(Help_32));
        internal static Bitmap Settings_32 => Get(nameof(Settings_32));
    }
}
