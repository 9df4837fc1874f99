/*
 * Declares two enumerations naming the action and the anchor choices for a backing graphic.
 */
using System.Drawing.Drawing2D;
using LADRlib;

namespace LorsaNor
{
    public enum BackingGraphicAction
    {
        Fill,
        Draw,
        Write
    }
    
    public enum BackingGraphicAnchor
    {
        TL,
        TR,
        BL,
        BR,
        Center,
        MiddleLeft,
        MiddleRight
    }
}
