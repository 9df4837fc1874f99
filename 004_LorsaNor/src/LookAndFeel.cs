using LADRlib.Misc;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LorsaNor
{
    public static class LookAndFeel
    {
        /// <summary>
        /// Reads HotPink at call time; as HotPink is a public mutable field, reassigning it changes
        /// this shade too.
        /// </summary>
        public static Color NewSelectionShade { get { return HotPink; } }
        /// <summary>
        /// Alpha 128 of 255 is about half opacity, letting a selection drawn over data leave the
        /// data visible.
        /// </summary>
        public static Color NewSelectionShadeOverlay { get { return Color.FromArgb(128, NewSelectionShade); } }
        public static Color HiLightShade { get { return Color.Orange; } }
        public static Color HiLightShadeOverlay { get { return Color.FromArgb(128, HiLightShade); } }
        /// <summary>
        /// Alpha 32 is about one eighth opacity, a fainter tint than the 128 overlay above.
        /// </summary>
        public static Color HiLightShadeOverlayLight { get { return Color.FromArgb(32, HiLightShade); } }

        public static Color TableRow { get { return LightGreyBlue; } }

        /// <summary>
        /// Fully opaque (alpha 255); RGB 236, 244, 249.
        /// </summary>
        public static Color LightGreyBlue = Color.FromArgb(255, 236, 244, 249);

        /// <summary>
        /// Six-digit hex RGB strings converted once, when the class is first initialised.
        /// </summary>
        public static Color Blue = new Colour("4d82b8").ToNativeObject();
        public static Color StrawGold = new Colour("eac282").ToNativeObject();
        public static Color Purple = new Colour("8959ab").ToNativeObject();
        public static Color HotPink = new Colour("e684e7").ToNativeObject();
        public static Color Grey = new Colour("808080").ToNativeObject();
        public static Color Red = new Colour("e68497").ToNativeObject();
        public static Color Green = new Colour("76a797").ToNativeObject();
    }

    public static class Kernel32
    {
        /// <summary>
        /// Enables user-mode callback filter.
        /// </summary>
        public const uint PROCESS_CALLBACK_FILTER_ENABLED = 0x1;

        /// <summary>
        /// Sets the user-mode exception policy.
        /// </summary>
        /// <param name="flags">
        /// Enables PROCESS_CALLBACK_FILTER_ENABLED, which turns 
        /// on the user-mode callback filter.
        /// </param>
        /// <returns>
        /// The return value is nonzero, indicating success, if both the 
        /// operating system and the caller’s process support user-mode 
        /// callback exception policy. If the return value is zero, both the
        /// operating system and the caller’s process do not support
        /// user-mode callback exception policy, and it is unspecified 
        /// whether the user-mode callback filter is enabled or disabled.
        /// </returns>
        [DllImport("Kernel32.dll")]
        public static extern bool SetProcessUserModeExceptionPolicy(
            uint dwFlags);

        /// <summary>
        /// Gets the user-mode exception policy.
        /// </summary>
        /// <param name="lpFlags">
        /// This parameter can include zero or more of the following flags:
        /// 
        /// PROCESS_CALLBACK_FILTER_ENABLED (0x1)
        /// Enables user-mode callback filter.
        /// 
        /// HANDLER_CALLBACK_FILTER_ENABLED (0x2)
        /// Enables handler-mode callback filter.
        /// </param>
        /// <returns>
        /// The return value is nonzero, indicating success, if both the 
        /// operating system and the caller’s process support user-mode 
        /// callback exception policy. If the return value is zero, both the
        /// operating system and the caller’s process do not support
        /// user-mode callback exception policy, and lpFlags is undefined.
        /// </returns>
        [DllImport("Kernel32.dll")]
        public static extern bool GetProcessUserModeExceptionPolicy(
            out uint lpFlags);

        /// <summary>
        /// Disable user-mode callback filter.
        /// </summary>
        public static void DisableUMCallbackFilter()
        {
            // Any exception, such as an EntryPointNotFoundException where kernel32 lacks these
            // exports, is swallowed, so calling this never fails and may do nothing.
            try
            {
                uint flag;
                // The returned bool is not checked, so on a system without this policy flag is
                // undefined and the value written back is whatever came out here.
                Kernel32.GetProcessUserModeExceptionPolicy(out flag);
                // Clears only the user-mode callback filter bit and keeps every other flag as
                // read, so a set HANDLER_CALLBACK_FILTER_ENABLED (0x2) survives; for example 0x3
                // becomes 0x2.
                flag &= ~Kernel32.PROCESS_CALLBACK_FILTER_ENABLED;
                Kernel32.SetProcessUserModeExceptionPolicy(flag);
            }
            catch
            {
            }
        }
    }
}
