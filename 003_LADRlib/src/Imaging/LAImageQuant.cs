using System;
using System.Collections.Generic;

namespace LADRlib.Imaging
{
    public static class LAImageQuantStyle
    {
        /// <summary>
        /// Single: one quant setup for the whole image. Automatic: each pixel takes whichever of the
        /// available setups applies to it.
        /// </summary>
        public enum QuantStyle { Single, Automatic };
    }

    /// <summary>
    /// Which quantification setups an image draws on, by unique name.
    /// </summary>
    [Serializable]
    public class LAImageQuant
    {
        public List<string> AvailableQSs = new List<string>();
        public LAImageQuantStyle.QuantStyle QuantStyle = LAImageQuantStyle.QuantStyle.Single;

        public LAImageQuant() { }

        public LAImageQuant Clone()
        {
            LAImageQuant R = new LAImageQuant();
            R.AvailableQSs = new List<string>(this.AvailableQSs);
            R.QuantStyle = this.QuantStyle;
            return R;
        }
    }
}
