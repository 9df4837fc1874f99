/*
 * Stores a text encoding as the TextEncoding enum field FileEncoding, which is what gets
 * serialized. A property that XML serialization skips exposes it as a System.Text.Encoding, and
 * only UTF8 and ASCII map either way.
 */
using System;
using System.Text;


namespace LADRlib.Util
{
    /// <summary>
    /// This class helps with some weird .Net serialziation functions.
    /// </summary>
    [Serializable()]
    public class SerializableEncoding
    {
        public TextEncoding FileEncoding = TextEncoding.UTF8;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Encoding Encoding
        {
            get
            {
                switch (this.FileEncoding)
                {
                    case TextEncoding.UTF8:
                        return System.Text.Encoding.UTF8;
                    case TextEncoding.ASCII:
                        return System.Text.Encoding.ASCII;
                    default:
                        throw new Exception("Unsupported file encoding in SerializableEncoding class.");
                }
            }
            set
            {
                // Encoding has no == overload, so these are reference comparisons. Only the shared
                // Encoding.ASCII and Encoding.UTF8 instances are accepted; any other Encoding
                // object, even another UTF-8 one, throws.
                if (value == System.Text.Encoding.ASCII)
                {
                    this.FileEncoding = TextEncoding.ASCII;
                }
                else if (value == System.Text.Encoding.UTF8)
                {
                    this.FileEncoding = TextEncoding.UTF8;
                }
                else
                {
                    throw new Exception("Unsupported file encoding in SerializableEncoding class.");
                }

            }
        }
    }
}
