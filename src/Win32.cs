/*
 * Declares the native structures, message constants and user32/kernel32 imports that the player
 * window uses, plus a managed helper that turns a ContentAlignment into TextFormatFlags for
 * TextRenderer. COPYDATASTRUCT carries an ANSI-marshalled string for WM_COPYDATA. POINT and SIZE
 * mirror the two-int Win32 layouts and convert explicitly from System.Drawing types. MINMAXINFO
 * nests them in the order Windows fills them.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace HXVideoPlayer
{
    /// <summary>
    /// WM_COPYDATA 消息传递的数据结构
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        /// <summary>
        /// Marshalling only converts lpData, so the sender must set cbData to the ANSI byte length
        /// itself.
        /// </summary>
        public int cbData;
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData;
    }

    /// <summary>
    /// 播放器窗体用到的 Win32 API 声明
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// 广播消息时使用的窗口句柄
        /// </summary>
        public static readonly IntPtr HWND_BROADCAST = new IntPtr(0xffff);

        /// <summary>
        /// ShowWindow 的显示方式
        /// </summary>
        public enum SW
        {
            /// <summary>
            /// 9 is SW_RESTORE, which activates the window and returns a minimized or maximized
            /// window to its normal size and position.
            /// </summary>
            RESTORE = 9
        }

        /// <summary>
        /// 窗口消息
        /// </summary>
        public enum MSG
        {
            /// <summary>
            /// For this message, lParam points to a COPYDATASTRUCT that is valid only while the
            /// receiver handles the message.
            /// </summary>
            WM_COPYDATA = 0x004A
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;

            public POINT(int x, int y)
            {
                this.x = x;
                this.y = y;
            }

            public static explicit operator POINT(Point point)
            {
                return new POINT(point.X, point.Y);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SIZE
        {
            public int cx;
            public int cy;

            public SIZE(int cx, int cy)
            {
                this.cx = cx;
                this.cy = cy;
            }

            public static explicit operator SIZE(Size size)
            {
                return new SIZE(size.Width, size.Height);
            }
        }

        /// <summary>
        /// WM_GETMINMAXINFO 消息的数据结构（字段顺序与系统一致）
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MINMAXINFO
        {
            public POINT ptReserved;
            /// <summary>
            /// Typed SIZE despite the pt prefix; both are two sequential ints, so the byte layout
            /// stays the same.
            /// </summary>
            public SIZE ptMaxSize;
            public POINT ptMaxPosition;
            public SIZE ptMinTrackSize;
            public SIZE ptMaxTrackSize;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, SW nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// The IntPtr overload suits pointer arguments such as a COPYDATASTRUCT address; the int
        /// overload suits plain numeric values.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("kernel32.dll")]
        public static extern void CopyMemory(IntPtr destination, IntPtr source, int length);

        /// <summary>
        /// 在指定区域内按对齐方式绘制文本
        /// </summary>
        public static void DrawText(Graphics g, string text, Color color, Font font, Rectangle rect, ContentAlignment alignment)
        {
            // EndEllipsis trims overlong text with an ellipsis, and NoPrefix prints "&" literally
            // instead of underlining the next character.
            TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;

            /* 水平对齐 */
            if ((alignment & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
                flags |= TextFormatFlags.HorizontalCenter;
            else if ((alignment & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
                flags |= TextFormatFlags.Right;

            /* 垂直对齐 */
            if ((alignment & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
                flags |= TextFormatFlags.VerticalCenter;
            else if ((alignment & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
                flags |= TextFormatFlags.Bottom;

            // Left and Top need no flag because they are TextRenderer's defaults; for example
            // MiddleRight misses the centre mask, gains Right, then gains VerticalCenter.
            TextRenderer.DrawText(g, text, font, rect, color, flags);
        }
    }
}
