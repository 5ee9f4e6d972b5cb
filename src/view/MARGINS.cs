/*
 * Mirrors the native four-int margins structure for DWM interop with sequential layout, so the
 * field order left, right, top, bottom must stay as it is.
 */
using System.Runtime.InteropServices;
using System.Windows;

namespace pecastarter.view
{
    /// <summary>
    /// DwmExtendFrameIntoClientAreaに渡す余白
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MARGINS
    {
        public int cxLeftWidth;
        public int cxRightWidth;
        public int cyTopHeight;
        public int cyBottomHeight;

        /// <summary>
        /// Each side of the WPF Thickness is truncated toward zero, so 10.7 becomes 10.
        /// </summary>
        public MARGINS(Thickness thickness)
        {
            cxLeftWidth = (int)thickness.Left;
            cxRightWidth = (int)thickness.Right;
            cyTopHeight = (int)thickness.Top;
            cyBottomHeight = (int)thickness.Bottom;
        }
    }
}
