/*
 * Drives VideoPlayerForm through its constructor, its public UpdateVideoUrl method, simulated
 * mouse and click events and raw window messages. Private controls and fields are then checked by
 * reflection through TestHelper. The messages imitate a second process handing over a new question
 * number and URL through WM_COPYDATA, a system close command and a WM_GETMINMAXINFO size query.
 * Each test creates its own form and disposes it with using, except the test where closing the
 * form is itself the assertion.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static HXVideoPlayer.Tests.TestHelper;

namespace HXVideoPlayer.Tests
{
    public class VideoPlayerFormTests
    {
        /// <summary>
        /// 像第二个进程那样通过 WM_COPYDATA 把数据交给已打开的窗体
        /// </summary>
        static void SendCopyData(VideoPlayerForm form, string data)
        {
            COPYDATASTRUCT copy = new COPYDATASTRUCT();
            copy.dwData = (IntPtr)Marshal.SizeOf(copy);
            // cbData counts the encoded bytes plus one for the terminating null that follows
            // lpData once it is marshalled.
            copy.cbData = Encoding.Default.GetByteCount(data) + 1;
            copy.lpData = data;
            // The message carries the struct by pointer, so the struct is copied into unmanaged
            // memory first. SendMessage is synchronous, so the form has handled the message before
            // that memory is freed.
            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(copy));
            Marshal.StructureToPtr(copy, ptr, false);
            Win32.SendMessage(form.Handle, (int)Win32.MSG.WM_COPYDATA, IntPtr.Zero, ptr);
            Marshal.FreeCoTaskMem(ptr);
        }

        static Image QRImage(VideoPlayerForm form)
        {
            return Field<PictureBox>(form, "picQRCodeImage").BackgroundImage;
        }

        [Fact]
        public void StartWithNumberAndUrl_SetsTitleNumberAndBuildsQRCode()
        {
            using (VideoPlayerForm form = new VideoPlayerForm("12", Url))
            {
                Assert.Equal("12", form.QuestionNo);
                Assert.Equal(Url, Field<string>(form, "videoUrl"));
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Image qr = QRImage(form);
                // A 200 by 200 bitmap is expected, with a white pixel at (2,2) in the light margin
                // and a black pixel at (10,10) just inside the code.
                Assert.Equal(new Size(200, 200), qr.Size);
                Assert.Equal(Color.White.ToArgb(), ((Bitmap)qr).GetPixel(2, 2).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), ((Bitmap)qr).GetPixel(10, 10).ToArgb());
            }
        }

        [Fact]
        public void StartWithUrlOnly_LeavesNumberEmpty()
        {
            using (VideoPlayerForm form = new VideoPlayerForm(string.Empty, Url))
            {
                Assert.Equal(string.Empty, form.QuestionNo);
                Assert.NotNull(QRImage(form));
            }
        }

        [Fact]
        public void CopyDataFromSecondStart_UpdatesNumberUrlAndQRCode()
        {
            using (VideoPlayerForm form = new VideoPlayerForm("12", Url))
            {
                Image before = QRImage(form);
                // The payload is the question number and the URL joined by "||~*~||"; a changed
                // URL must produce a new image instance.
                SendCopyData(form, "7||~*~||https://example.com/video/7.mp4");
                Assert.Equal("7", form.QuestionNo);
                Assert.Equal("https://example.com/video/7.mp4", Field<string>(form, "videoUrl"));
                Assert.NotSame(before, QRImage(form));

                // 没有分隔符的数据被忽略；第二个分隔符之后的内容被截掉
                SendCopyData(form, "8");
                Assert.Equal("7", form.QuestionNo);
                SendCopyData(form, "9||~*~||" + Url + "||~*~||x");
                Assert.Equal("9", form.QuestionNo);
                Assert.Equal(Url, Field<string>(form, "videoUrl"));
            }
        }

        [Fact]
        public void UpdateVideoUrl_SameValuesKeepQRCode_EmptyUrlKeepsQRCode_TooLongUrlIsLogged()
        {
            using (LogCapture log = new LogCapture())
            using (VideoPlayerForm form = new VideoPlayerForm("12", Url))
            {
                Image before = QRImage(form);
                form.UpdateVideoUrl("12", Url);
                // When the number and the URL are both unchanged, the image is not rebuilt, so the
                // same instance is still shown.
                Assert.Same(before, QRImage(form));

                // An empty URL is stored and the number is updated, but the old QR image stays in
                // place.
                form.UpdateVideoUrl("13", string.Empty);
                Assert.Equal("13", form.QuestionNo);
                Assert.Equal(string.Empty, Field<string>(form, "videoUrl"));
                Assert.Same(before, QRImage(form));

                // 版本 8、纠错级别 Q 装不下 200 个字节：记录错误，保留原来的二维码
                form.UpdateVideoUrl("13", Url + "?" + new string('a', 200));
                Assert.Same(before, QRImage(form));
                Assert.Contains("生成“扫码看视频”的二维码时出错", log.Text);
            }
        }

        [Fact]
        public void TitleButtons_CloseMaximizeRestorePinAndUnpin()
        {
            using (VideoPlayerForm form = new VideoPlayerForm("12", Url))
            {
                form.Show();
                Control picMax = Field<Control>(form, "picMax"), picRestore = Field<Control>(form, "picRestore");
                Control picHold = Field<Control>(form, "picHold"), picTopmost = Field<Control>(form, "picTopmost");

                // Button visibility swaps as soon as OnClick returns, while the window state is
                // polled because it changes only after messages are processed.
                Raise(picMax, "OnClick");
                Assert.True(picRestore.Visible);
                Assert.False(picMax.Visible);
                Assert.True(WaitFor(() => form.WindowState == FormWindowState.Maximized));
                Raise(picRestore, "OnClick");
                Assert.True(WaitFor(() => form.WindowState == FormWindowState.Normal));
                Assert.True(picMax.Visible);
                Assert.False(picRestore.Visible);

                // 双击标题栏同样最大化、还原；标题栏以下的双击不起作用
                Raise(form, "OnMouseDoubleClick", Mouse(400, 100, MouseButtons.Left, 2));
                Assert.False(WaitFor(() => form.WindowState == FormWindowState.Maximized));
                Raise(form, "OnMouseDoubleClick", Mouse(400, 20, MouseButtons.Left, 2));
                Assert.True(WaitFor(() => form.WindowState == FormWindowState.Maximized));
                Raise(form, "OnMouseDoubleClick", Mouse(400, 20, MouseButtons.Left, 2));
                Assert.True(WaitFor(() => form.WindowState == FormWindowState.Normal));

                Raise(Field<Control>(form, "picMin"), "OnClick");
                Assert.True(WaitFor(() => form.WindowState == FormWindowState.Minimized));

                // Clicking picHold turns TopMost off and shows picTopmost in its place; clicking
                // picTopmost reverses both changes.
                Raise(picHold, "OnClick");
                Assert.False(form.TopMost);
                Assert.True(picTopmost.Visible);
                Assert.False(picHold.Visible);
                Raise(picTopmost, "OnClick");
                Assert.True(form.TopMost);
                Assert.True(picHold.Visible);
                Assert.False(picTopmost.Visible);

                Raise(Field<Control>(form, "picExit"), "OnClick");
                // Closing a form shown with Show disposes it, so IsDisposed confirms that the exit
                // button closed the window.
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void SystemCloseCommand_IsTurnedIntoWmClose()
        {
            // No using block is used here because the message alone must dispose the form. The
            // form is expected to turn the system close command named in the test into an ordinary
            // close.
            VideoPlayerForm form = new VideoPlayerForm("12", Url);
            form.Show();
            Win32.SendMessage(form.Handle, 0x112, 61536, 0);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void PressOnTitleAndEdges_StartsSystemMoveOrSizeWithoutError()
        {
            using (VideoPlayerForm form = new VideoPlayerForm("12", Url))
            {
                form.Show();
                // Moving the mouse with no button pressed over the left edge at x=0 shows the
                // horizontal resize cursor. A point two pixels from the bottom-right corner shows
                // the diagonal cursor.
                Raise(form, "OnMouseMove", Mouse(0, 400, MouseButtons.None));
                Assert.Equal(Cursors.SizeWE, Cursor.Current);
                Raise(form, "OnMouseMove", Mouse(form.Width - 2, form.Height - 2, MouseButtons.None));
                Assert.Equal(Cursors.SizeNWSE, Cursor.Current);

                // The points are the left edge, the top right, the bottom edge and the title bar.
                // Each press, 5-pixel drag and release must run without throwing.
                foreach (Point point in new[] { new Point(0, 400), new Point(form.Width - 1, 2), new Point(400, form.Height - 1), new Point(400, 20) })
                {
                    Raise(form, "OnMouseDown", Mouse(point.X, point.Y));
                    Raise(form, "OnMouseMove", Mouse(point.X + 5, point.Y));
                    Raise(form, "OnMouseUp", Mouse(point.X + 5, point.Y));
                }
                // After every release downPoint is back at Point.Empty, so no drag state is
                // carried into the next press.
                Assert.Equal(Point.Empty, Field<Point>(form, "downPoint"));
            }
        }

        [Fact]
        public void GetMinMaxInfo_FollowsTopMostAndMinimumSize()
        {
            using (VideoPlayerForm form = new VideoPlayerForm("12", Url))
            {
                // With TopMost off, the maximized size is the working area plus 2 in width and
                // plus 1 in height, placed one pixel to its left. For example, a 1920x1040 working
                // area at x=0 gives 1922x1041 at x=-1. The minimum tracking size is 440 by 240.
                form.TopMost = false;
                Win32.MINMAXINFO mmi = GetMinMaxInfo(form);
                Rectangle area = SystemInformation.WorkingArea;
                Assert.Equal(area.Width + 2, mmi.ptMaxSize.cx);
                Assert.Equal(area.Height + 1, mmi.ptMaxSize.cy);
                Assert.Equal(area.X - 1, mmi.ptMaxPosition.x);
                Assert.Equal(440, mmi.ptMinTrackSize.cx);
                Assert.Equal(240, mmi.ptMinTrackSize.cy);

                // When the form is pinned, the maximum height follows the primary screen bounds
                // instead of the working area, so a maximized topmost window also covers the part
                // of the screen outside the working area.
                form.TopMost = true;
                mmi = GetMinMaxInfo(form);
                Assert.Equal(Screen.PrimaryScreen.Bounds.Height + 1, mmi.ptMaxSize.cy);
            }
        }

        static Win32.MINMAXINFO GetMinMaxInfo(Form form)
        {
            // WM_GETMINMAXINFO fills the structure its lParam points to. A zeroed MINMAXINFO is
            // marshalled out, the message is sent, and the result is read back after the
            // synchronous SendMessage returns.
            IntPtr ptr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(Win32.MINMAXINFO)));
            Marshal.StructureToPtr(new Win32.MINMAXINFO(), ptr, false);
            Win32.SendMessage(form.Handle, 0x0024, IntPtr.Zero, ptr);
            Win32.MINMAXINFO mmi = (Win32.MINMAXINFO)Marshal.PtrToStructure(ptr, typeof(Win32.MINMAXINFO));
            Marshal.FreeCoTaskMem(ptr);
            return mmi;
        }

        [Fact]
        public void HoveringQRIcon_ShowsAndHidesQRCode()
        {
            using (VideoPlayerForm form = new VideoPlayerForm("12", Url))
            {
                form.Show();
                PictureBox icon = Field<PictureBox>(form, "picQRCodeCreaterDemoImage");
                PictureBox qr = Field<PictureBox>(form, "picQRCodeImage");
                // The hover icon is an 18 by 18 image. The QR picture box stays hidden until the
                // mouse enters the icon, and it is then shown at 130 by 130, smaller than the 200
                // by 200 bitmap.
                Assert.Equal(new Size(18, 18), icon.Image.Size);
                Assert.False(qr.Visible);
                Raise(icon, "OnMouseEnter");
                Assert.True(qr.Visible);
                Assert.Equal(new Size(130, 130), qr.Size);
                Raise(icon, "OnMouseLeave");
                Assert.False(qr.Visible);
            }
        }

        [Fact]
        public void Start_WritesIEEmulationSettings()
        {
            string appName = System.IO.Path.GetFileName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            string key = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main\FeatureControl\";
            // The emulation value is zeroed first, so the assertions prove that the constructor
            // writes both values. Both values are named after the test host's executable file.
            Registry.SetValue(key + "FEATURE_BROWSER_EMULATION", appName, 0, RegistryValueKind.DWord);
            using (new VideoPlayerForm("12", Url))
            {
                Assert.Equal(6000, Registry.GetValue(key + "FEATURE_BROWSER_EMULATION", appName, null));
                Assert.Equal(1, Registry.GetValue(key + "FEATURE_ENABLE_CLIPCHILDREN_OPTIMIZATION", appName, null));
            }
        }

        [Fact]
        public void RoundRegion_IsRebuiltAfterResize()
        {
            using (VideoPlayerForm form = new VideoPlayerForm("12", Url))
            {
                form.Show();
                // The bottom-left corner pixel lies outside the rounded region.
                Assert.False(form.Region.IsVisible(0, form.Height - 1));
                // After the resize and a message pump, the region must follow the new 600 by 400
                // size: a point near the new bottom-right corner is inside, and x=610 is beyond
                // the width.
                form.Size = new Size(600, 400);
                Application.DoEvents();
                Assert.True(form.Region.IsVisible(590, 390));
                Assert.False(form.Region.IsVisible(610, 390));
            }
        }
    }
}
