using System;

namespace LADRlib.Imaging
{
    /// <summary>
    /// The ablation geometry of a map: beam shape and size, scan speed, line spacing and repetition
    /// rate, with the map's overall size (Width and Height in µm, number of scan lines).
    /// </summary>
    [Serializable]
    public class LAImageGeometry
    {
        public Beam BeamShape = new Beam();
        public double SpotWidth;
        public double SpotHeight;
        public double ScanSpeed;
        public double ScanLineSpacing;
        public double RepetitionRate;
        public double Width;
        public double Height;
        public int NumScanLines;

        public LAImageGeometry() { }

        public LAImageGeometry Clone()
        {
            LAImageGeometry R = (LAImageGeometry)this.MemberwiseClone();
            if (this.BeamShape != null) { R.BeamShape = this.BeamShape.Clone(); }
            return R;
        }
    }
}
