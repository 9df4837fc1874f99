using System;

namespace LADRlib.Imaging
{
    /// <summary>
    /// The processing settings part of an image. It holds no settings yet, so a copy is a new
    /// empty part.
    /// </summary>
    [Serializable]
    public class LAImageProcessing
    {
        public LAImageProcessing() { }

        public LAImageProcessing Clone()
        {
            return new LAImageProcessing();
        }
    }
}
