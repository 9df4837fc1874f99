/*
 * Returns a dash pattern for an index as an array of alternating dash and space lengths, built
 * from four fixed lengths.
 */
using System;
using System.Drawing.Drawing2D;

namespace LADRlib.Plotting
{
    public static class CustomDashPatterns
    {
        public static float[] GetDashPattern(int Index)
        {
            float Width = 20.0f;
            float Gap = 10.0f;
            float Spacer = 5.0f;
            float Dot = 2.0f;
            switch (Index)
            {
                case 1:
                    return new float[] { Width, Spacer };
                case 2:
                    return new float[] { Gap, Spacer };
                case 3:
                    return new float[] { Spacer, Spacer };
                case 4:
                    return new float[] { Dot, Dot };
                case 5:
                    // Indices 5 to 7 follow a long dash with one, two or three dots.
                    return new float[] { Width, Dot, Dot, Dot };
                case 6:
                    return new float[] { Width, Dot, Dot, Dot, Dot, Dot };
                case 7:
                    return new float[] { Width, Dot, Dot, Dot, Dot, Dot, Dot, Dot };
                case 8:
                    return new float[] { Width, Dot, Spacer, Dot };
                case 9:
                    return new float[] { Width, Dot, Spacer, Dot, Spacer, Dot };
                case 10:
                    return new float[] { Width, Dot, Spacer, Dot, Spacer, Dot, Spacer, Dot };
                // Index 0 and any unlisted index give a dash of 10 with a 0.0001 space, which
                // draws as a nearly solid line.
                case 0:
                default:
                    return new float[] { Gap, 0.0001f };
            }
        }
    }
}
