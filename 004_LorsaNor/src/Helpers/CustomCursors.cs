/*
 * Lazily caches and returns the zoom-in cursor, which is the standard cross cursor.
 */
using System.Windows.Forms;

namespace LorsaNor.Helpers
{
    public static class CustomCursors
    {
        private static Cursor ZoomInCursor = null;
        public static Cursor GetZoomInCursor() {
            if(ZoomInCursor==null) ZoomInCursor = Cursors.Cross;
            return ZoomInCursor;
        }
    }
}
