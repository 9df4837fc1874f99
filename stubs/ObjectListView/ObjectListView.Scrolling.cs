// Stands in for the scrolling members of the ObjectListView library (namespace BrightIdeasSoftware): the Scroll
// event and LowLevelScrollPosition/LowLevelScroll, which the forms use to keep two lists scrolled together.
// On Windows they use the list-view messages; under Mono they use the scroll bars Mono's ListView keeps.
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public partial class ObjectListView
    {
        private static readonly bool OnMono = Type.GetType("Mono.Runtime") != null;
        private const int WM_HSCROLL = 0x114, WM_VSCROLL = 0x115, WM_MOUSEWHEEL = 0x20A, LVM_SCROLL = 0x1014;

        /// <summary>Raised after the list scrolled.</summary>
        public event EventHandler<ScrollEventArgs> Scroll;

        protected virtual void OnScroll(ScrollEventArgs e)
        {
            Scroll?.Invoke(this, e);
        }

        /// <summary>Horizontal scroll offset (pixels) and vertical scroll position.</summary>
        public Point LowLevelScrollPosition
        {
            get
            {
                if (OnMono)
                    return new Point(MonoScrollBar("h_scroll")?.Value ?? 0, MonoScrollBar("v_scroll")?.Value ?? 0);
                if (!IsHandleCreated)
                    return Point.Empty;
                return new Point(GetScrollPos(Handle, 0), GetScrollPos(Handle, 1));
            }
        }

        /// <summary>Scrolls the list by dx pixels across and dy down.</summary>
        public void LowLevelScroll(int dx, int dy)
        {
            if (OnMono)
            {
                MonoScrollBy(MonoScrollBar("h_scroll"), dx);
                MonoScrollBy(MonoScrollBar("v_scroll"), dy);
            }
            else if (IsHandleCreated && (dx != 0 || dy != 0))
            {
                SendMessage(Handle, LVM_SCROLL, (IntPtr)dx, (IntPtr)dy);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!OnMono)
                return;
            ScrollBar h = MonoScrollBar("h_scroll"), v = MonoScrollBar("v_scroll");
            if (h != null)
            {
                h.ValueChanged -= MonoHorizontalScrolled;
                h.ValueChanged += MonoHorizontalScrolled;
            }
            if (v != null)
            {
                v.ValueChanged -= MonoVerticalScrolled;
                v.ValueChanged += MonoVerticalScrolled;
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (OnMono)
                return;
            if (m.Msg == WM_HSCROLL)
                OnScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, LowLevelScrollPosition.X, ScrollOrientation.HorizontalScroll));
            else if (m.Msg == WM_VSCROLL || m.Msg == WM_MOUSEWHEEL)
                OnScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, LowLevelScrollPosition.Y, ScrollOrientation.VerticalScroll));
        }

        private void MonoHorizontalScrolled(object sender, EventArgs e)
        {
            OnScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, ((ScrollBar)sender).Value, ScrollOrientation.HorizontalScroll));
        }

        private void MonoVerticalScrolled(object sender, EventArgs e)
        {
            OnScroll(new ScrollEventArgs(ScrollEventType.ThumbPosition, ((ScrollBar)sender).Value, ScrollOrientation.VerticalScroll));
        }

        private ScrollBar MonoScrollBar(string field)
        {
            return typeof(ListView).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(this) as ScrollBar;
        }

        private static void MonoScrollBy(ScrollBar bar, int delta)
        {
            if (bar == null || delta == 0)
                return;
            int max = Math.Max(bar.Minimum, bar.Maximum - bar.LargeChange + 1);
            bar.Value = Math.Max(bar.Minimum, Math.Min(max, bar.Value + delta));
        }

        [DllImport("user32.dll")]
        private static extern int GetScrollPos(IntPtr hWnd, int nBar);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
