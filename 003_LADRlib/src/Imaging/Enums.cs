using System;
using System.Xml.Serialization;

namespace LADRlib.Imaging
{
    /// <summary>
    /// Known laser beam shapes
    /// </summary>
    [Serializable]
    public enum BeamShape
    {
        /// <summary>
        /// Serialized to XML as the single letters, so renaming members does not change files but
        /// changing the letters does.
        /// </summary>
        [XmlEnum("E")]
        Ellipse = 0,

        [XmlEnum("R")]
        Rectangle = 1,

        [XmlEnum("P")]
        Polygon = 2
    }

    /// <summary>
    /// How pixels are rendered in an image
    /// </summary>
    public enum PixelRenderingStyle
    {
        /// <summary>
        /// Square is 0 and so the default.
        /// </summary>
        Square = 0,
        Anamorphic = 1
    }
}
