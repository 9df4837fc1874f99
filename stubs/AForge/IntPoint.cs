// Stands in for AForge.IntPoint (AForge.NET is not served by any registry here): an integer 2-D point,
// with only the members LADRlib's MathLib/Geometry.cs uses.
namespace AForge
{
    public struct IntPoint
    {
        public int X;
        public int Y;

        public IntPoint(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
