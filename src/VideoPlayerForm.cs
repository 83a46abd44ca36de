/*
 * Shows a video page by URL in a borderless window with its own painted title bar, a hover QR code
 * for the URL, and bottom links that open the URL in an external browser or copy it. The
 * constructor cuts the title-bar artwork into slices, wires the buttons and links, writes the
 * browser-emulation registry values, and passes the first question number and URL to
 * UpdateVideoUrl. Later pairs arrive as WM_COPYDATA messages, which DefWndProc parses and sends
 * through the same method. Moving, resizing, maximizing and restoring all send system commands to
 * the window's own handle; WndProc maps those commands to WindowState changes, and WmGetMinMaxInfo
 * sets the maximized bounds. The mouse handlers share downPoint, OnResize and OnPaint share
 * createRoundRect, and videoUrl is read by the browser, the QR code and both links.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using ThoughtWorks.QRCode.Codec;


namespace HXVideoPlayer
{
    public class VideoPlayerForm : Form
    {
        private IContainer components;

        private UserControl_Button_picExit picExit;
        private UserControl_Button_picMax picMax;
        private UserControl_Button_picRestore picRestore;
        private WebBrowser wbVideoPlayer;

        /// <summary>
        /// Height in pixels of the painted title bar. It matches the 35-pixel height of the
        /// background slices, and it bounds the area that accepts drags and double-clicks.
        /// </summary>
        private readonly int TitleHeight = 35;
        private UserControl_Button_picHold picHold;
        private UserControl_Button_picTopmost picTopmost;
        private UserControl_Button_picMin picMin;
        private Label lblPlayerTip01;
        private LabelEx lblPlayerOpenInBrowser;
        private Label lblPlayerTip02;
        private LabelEx lblPlayerCopyVideoUrl;
        private Label lblPlayerVersion;
        private PictureBox picQRCodeImage;
        private PictureBox picQRCodeCreaterDemoImage;

        /// <summary>
        /// Set by OnResize and cleared by OnPaint, so the rounded window region is rebuilt once
        /// after each size change.
        /// </summary>
        private bool createRoundRect = true;
        /// <summary>
        /// Client point of the last left-button press, or Point.Empty when no press is active.
        /// OnMouseMove drags the window only if this point lies in the title bar.
        /// </summary>
        private Point downPoint = Point.Empty;
        private String questionNo = string.Empty;
        /// <summary>
        /// Three slices of the title-bar artwork, in order: a 160-pixel left cap, a 1-pixel column
        /// that is tiled across the middle, and a 235-pixel right cap.
        /// </summary>
        private readonly Bitmap[] BackgroundImages;
        private String videoUrl = string.Empty;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 1280x900 layout. The browser fills the area under the title bar, the tips,
        /// links and QR preview are anchored to the bottom-left, and the title buttons to the
        /// top-right. picMax and picRestore share one spot, as do picHold and picTopmost. In each
        /// pair only one is visible at a time, and the handlers swap them.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VideoPlayerForm));
            this.wbVideoPlayer = new System.Windows.Forms.WebBrowser();
            this.lblPlayerTip01 = new System.Windows.Forms.Label();
            this.lblPlayerTip02 = new System.Windows.Forms.Label();
            this.lblPlayerVersion = new System.Windows.Forms.Label();
            this.picQRCodeImage = new System.Windows.Forms.PictureBox();
            this.picQRCodeCreaterDemoImage = new System.Windows.Forms.PictureBox();
            this.lblPlayerCopyVideoUrl = new HXVideoPlayer.LabelEx();
            this.lblPlayerOpenInBrowser = new HXVideoPlayer.LabelEx();
            this.picMin = new HXVideoPlayer.UserControl_Button_picMin();
            this.picTopmost = new HXVideoPlayer.UserControl_Button_picTopmost();
            this.picHold = new HXVideoPlayer.UserControl_Button_picHold();
            this.picMax = new HXVideoPlayer.UserControl_Button_picMax();
            this.picExit = new HXVideoPlayer.UserControl_Button_picExit();
            this.picRestore = new HXVideoPlayer.UserControl_Button_picRestore();
            ((System.ComponentModel.ISupportInitialize)(this.picQRCodeImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picQRCodeCreaterDemoImage)).BeginInit();
            this.SuspendLayout();
            // 
            // wbVideoPlayer
            // 
            this.wbVideoPlayer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                                        | System.Windows.Forms.AnchorStyles.Left) 
                                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wbVideoPlayer.Location = new System.Drawing.Point(4, 36);
            this.wbVideoPlayer.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbVideoPlayer.Name = "wbVideoPlayer";
            this.wbVideoPlayer.Size = new System.Drawing.Size(1272, 830);
            this.wbVideoPlayer.TabIndex = 0;
            // 
            // lblPlayerTip01
            // 
            this.lblPlayerTip01.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPlayerTip01.AutoSize = true;
            this.lblPlayerTip01.BackColor = System.Drawing.Color.Transparent;
            this.lblPlayerTip01.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblPlayerTip01.Location = new System.Drawing.Point(40, 873);
            this.lblPlayerTip01.Name = "lblPlayerTip01";
            this.lblPlayerTip01.Size = new System.Drawing.Size(153, 20);
            this.lblPlayerTip01.TabIndex = 6;
            this.lblPlayerTip01.Text = "视频无法播放？ 可尝试";
            // 
            // lblPlayerTip02
            // 
            this.lblPlayerTip02.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPlayerTip02.AutoSize = true;
            this.lblPlayerTip02.BackColor = System.Drawing.Color.Transparent;
            this.lblPlayerTip02.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblPlayerTip02.Location = new System.Drawing.Point(300, 873);
            this.lblPlayerTip02.Name = "lblPlayerTip02";
            this.lblPlayerTip02.Size = new System.Drawing.Size(37, 20);
            this.lblPlayerTip02.TabIndex = 8;
            this.lblPlayerTip02.Text = "或者";
            // 
            // lblPlayerVersion
            // 
            this.lblPlayerVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPlayerVersion.AutoSize = true;
            this.lblPlayerVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblPlayerVersion.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblPlayerVersion.ForeColor = System.Drawing.Color.Gray;
            this.lblPlayerVersion.Location = new System.Drawing.Point(1163, 870);
            this.lblPlayerVersion.Name = "lblPlayerVersion";
            this.lblPlayerVersion.Size = new System.Drawing.Size(105, 20);
            this.lblPlayerVersion.TabIndex = 6;
            this.lblPlayerVersion.Text = "版本：1.0.0124";
            // 
            // picQRCodeImage
            // 
            this.picQRCodeImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picQRCodeImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picQRCodeImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picQRCodeImage.Location = new System.Drawing.Point(12, 741);
            this.picQRCodeImage.Name = "picQRCodeImage";
            this.picQRCodeImage.Size = new System.Drawing.Size(130, 130);
            this.picQRCodeImage.TabIndex = 28;
            this.picQRCodeImage.TabStop = false;
            this.picQRCodeImage.Visible = false;
            // 
            // picQRCodeCreaterDemoImage
            // 
            this.picQRCodeCreaterDemoImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picQRCodeCreaterDemoImage.BackColor = System.Drawing.Color.Transparent;
            this.picQRCodeCreaterDemoImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picQRCodeCreaterDemoImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picQRCodeCreaterDemoImage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picQRCodeCreaterDemoImage.Image = ((System.Drawing.Image)(resources.GetObject("picQRCodeCreaterDemoImage.Image")));
            this.picQRCodeCreaterDemoImage.Location = new System.Drawing.Point(12, 874);
            this.picQRCodeCreaterDemoImage.Name = "picQRCodeCreaterDemoImage";
            this.picQRCodeCreaterDemoImage.Size = new System.Drawing.Size(18, 18);
            this.picQRCodeCreaterDemoImage.TabIndex = 29;
            this.picQRCodeCreaterDemoImage.TabStop = false;
            // 
            // lblPlayerCopyVideoUrl
            // 
            this.lblPlayerCopyVideoUrl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPlayerCopyVideoUrl.AutoSize = true;
            this.lblPlayerCopyVideoUrl.BackColor = System.Drawing.Color.Transparent;
            this.lblPlayerCopyVideoUrl.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.lblPlayerCopyVideoUrl.ForeColor = System.Drawing.Color.Blue;
            this.lblPlayerCopyVideoUrl.HoverUnderline = true;
            this.lblPlayerCopyVideoUrl.Location = new System.Drawing.Point(337, 873);
            this.lblPlayerCopyVideoUrl.Name = "lblPlayerCopyVideoUrl";
            this.lblPlayerCopyVideoUrl.Size = new System.Drawing.Size(93, 20);
            this.lblPlayerCopyVideoUrl.TabIndex = 9;
            this.lblPlayerCopyVideoUrl.Text = "复制视频链接";
            this.lblPlayerCopyVideoUrl.ToolTip = "复制视频链接";
            // 
            // lblPlayerOpenInBrowser
            // 
            this.lblPlayerOpenInBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPlayerOpenInBrowser.AutoSize = true;
            this.lblPlayerOpenInBrowser.BackColor = System.Drawing.Color.Transparent;
            this.lblPlayerOpenInBrowser.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.lblPlayerOpenInBrowser.ForeColor = System.Drawing.Color.Blue;
            this.lblPlayerOpenInBrowser.HoverUnderline = true;
            this.lblPlayerOpenInBrowser.Location = new System.Drawing.Point(193, 873);
            this.lblPlayerOpenInBrowser.Name = "lblPlayerOpenInBrowser";
            this.lblPlayerOpenInBrowser.Size = new System.Drawing.Size(107, 20);
            this.lblPlayerOpenInBrowser.TabIndex = 7;
            this.lblPlayerOpenInBrowser.Text = "在浏览器中打开";
            this.lblPlayerOpenInBrowser.ToolTip = "在浏览器中打开视频并播放";
            // 
            // picMin
            // 
            this.picMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picMin.BackColor = System.Drawing.Color.Transparent;
            this.picMin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picMin.BackgroundImage")));
            this.picMin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picMin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picMin.Location = new System.Drawing.Point(1186, 1);
            this.picMin.Name = "picMin";
            this.picMin.Size = new System.Drawing.Size(28, 17);
            this.picMin.TabIndex = 3;
            // 
            // picTopmost
            // 
            this.picTopmost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picTopmost.BackColor = System.Drawing.Color.Transparent;
            this.picTopmost.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picTopmost.BackgroundImage")));
            this.picTopmost.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picTopmost.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picTopmost.Location = new System.Drawing.Point(1164, 2);
            this.picTopmost.Name = "picTopmost";
            this.picTopmost.Size = new System.Drawing.Size(16, 17);
            this.picTopmost.TabIndex = 5;
            this.picTopmost.Visible = false;
            // 
            // picHold
            // 
            this.picHold.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picHold.BackColor = System.Drawing.Color.Transparent;
            this.picHold.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picHold.BackgroundImage")));
            this.picHold.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picHold.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picHold.Location = new System.Drawing.Point(1164, 2);
            this.picHold.Name = "picHold";
            this.picHold.Size = new System.Drawing.Size(16, 17);
            this.picHold.TabIndex = 4;
            // 
            // picMax
            // 
            this.picMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picMax.BackColor = System.Drawing.Color.Transparent;
            this.picMax.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picMax.BackgroundImage")));
            this.picMax.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picMax.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picMax.Location = new System.Drawing.Point(1214, 1);
            this.picMax.Name = "picMax";
            this.picMax.Size = new System.Drawing.Size(28, 17);
            this.picMax.TabIndex = 1;
            this.picMax.TabStop = false;
            // 
            // picExit
            // 
            this.picExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picExit.BackColor = System.Drawing.Color.Transparent;
            this.picExit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picExit.BackgroundImage")));
            this.picExit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picExit.Location = new System.Drawing.Point(1242, 1);
            this.picExit.Name = "picExit";
            this.picExit.Size = new System.Drawing.Size(39, 17);
            this.picExit.TabIndex = 0;
            this.picExit.TabStop = false;
            // 
            // picRestore
            // 
            this.picRestore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picRestore.BackColor = System.Drawing.Color.Transparent;
            this.picRestore.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picRestore.BackgroundImage")));
            this.picRestore.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.picRestore.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picRestore.Location = new System.Drawing.Point(1214, 1);
            this.picRestore.Name = "picRestore";
            this.picRestore.Size = new System.Drawing.Size(28, 17);
            this.picRestore.TabIndex = 2;
            this.picRestore.TabStop = false;
            this.picRestore.Visible = false;
            // 
            // VideoPlayerForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1280, 900);
            this.Controls.Add(this.picQRCodeCreaterDemoImage);
            this.Controls.Add(this.picQRCodeImage);
            this.Controls.Add(this.lblPlayerCopyVideoUrl);
            this.Controls.Add(this.lblPlayerOpenInBrowser);
            this.Controls.Add(this.lblPlayerTip02);
            this.Controls.Add(this.lblPlayerVersion);
            this.Controls.Add(this.lblPlayerTip01);
            this.Controls.Add(this.picMin);
            this.Controls.Add(this.picTopmost);
            this.Controls.Add(this.picHold);
            this.Controls.Add(this.wbVideoPlayer);
            this.Controls.Add(this.picMax);
            this.Controls.Add(this.picExit);
            this.Controls.Add(this.picRestore);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(440, 240);
            this.Name = "VideoPlayerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HXVideoPlayer";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.picQRCodeImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picQRCodeCreaterDemoImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The order matters here. The background slices must exist before any paint, the registry
        /// features are written before the first navigation, and UpdateVideoUrl runs last, once
        /// every control exists.
        /// </summary>
        public VideoPlayerForm(string questionNo, string videoUrl)
        {
            Bitmap bitmap = Res.GetBitmapResource("VideoPlayer.VideoPlayerBackground.png");

            this.BackgroundImages = new Bitmap[3];
            // Source x ranges 0–159, 160 and 161–395 give the left cap, the tile column and the
            // right cap, all 35 pixels high. The source bitmap is disposed once the clones are
            // taken.
            this.BackgroundImages[0] = bitmap.Clone(new Rectangle(0, 0, 160, 35), PixelFormat.Format64bppPArgb);
            this.BackgroundImages[1] = bitmap.Clone(new Rectangle(160, 0, 1, 35), PixelFormat.Format64bppPArgb);
            this.BackgroundImages[2] = bitmap.Clone(new Rectangle(161, 0, 235, 35), PixelFormat.Format64bppPArgb);
            bitmap.Dispose();
            bitmap = null;

            this.InitializeComponent();

            /* 设置窗体的双缓冲 */
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            /* 设置默认窗体的大小 */
            Rectangle rect = SystemInformation.WorkingArea;
            // Clamps the designer size to the work area. For example, a 1366x728 work area gives a
            // client size of 1280x728.
            this.ClientSize = new Size(Math.Min(1280, rect.Width), Math.Min(900, rect.Height));

            this.Font = new Font("微软雅黑", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));

            // Applies the rounded region at once, so the first frame is already shaped before
            // OnPaint rebuilds it after a resize.
            Helper.CreateRoundRectControl(this, new int[] { 1, 2, 4, 2 }, 20);

            this.picExit.Click += (sender, e) =>
            {
                this.Close();
            };

            this.picMax.Click += (sender, e) =>
            {
                this.MaximizeOrRestore();
            };

            this.picRestore.Click += (sender, e) =>
            {
                this.MaximizeOrRestore();
            };

            this.picMin.Click += (sender, e) =>
            {
                this.WindowState = FormWindowState.Minimized;
            };

            // picTopmost and picHold sit at the same spot and act as one toggle. The designer
            // starts with picHold visible and TopMost on, and each click swaps which button shows
            // and flips TopMost.
            this.picTopmost.Click += (sender, e) =>
            {
                this.picTopmost.Visible = false;
                this.picHold.Visible = true;
                this.TopMost = true;
            };

            this.picHold.Click += (sender, e) =>
            {
                this.picHold.Visible = false;
                this.picTopmost.Visible = true;
                this.TopMost = false;
            };

            // The 130x130 QR image is shown only while the pointer is over the small icon.
            this.picQRCodeCreaterDemoImage.MouseEnter += (sender, e) =>
            {
                this.picQRCodeImage.Visible = true;
            };

            this.picQRCodeCreaterDemoImage.MouseLeave += (sender, e) =>
            {
                this.picQRCodeImage.Visible = false;
            };

            // Does nothing when no URL is set. Otherwise it first tries the HTTP open command from
            // the registry and returns on success; on any failure it falls through to the Internet
            // Explorer path.
            this.lblPlayerOpenInBrowser.Click += (sender, e) =>
            {
                if (!string.IsNullOrEmpty(this.videoUrl))
                {
                    /* 将视频链接作为单个带引号的参数传递 */
                    string argument = "\"" + this.videoUrl.Replace("\"", "%22") + "\"";

                    try
                    {
                        RegistryKey root = Registry.ClassesRoot;
                        RegistryKey browserKey = root.OpenSubKey("HTTP\\shell\\open\\command");

                        if (browserKey != null)
                        {
                            // Expects a command of the form "path.exe" args. For the value
                            // "C:\b.exe" "%1", IndexOf("\" ") is 9, so Substring(1, 8) gives
                            // C:\b.exe. If the pattern is missing or the value is null, the call
                            // throws; the error is logged and the Internet Explorer path is tried.
                            string defaultBrowserLocation = browserKey.GetValue("").ToString();

                            Process.Start(defaultBrowserLocation.Substring(1, defaultBrowserLocation.IndexOf("\" ") - 1), argument);

                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex);
                    }

                    try
                    {
                        // Empty means no usable install path was found, so nothing is launched.
                        String ieInstallPath = VideoPlayerForm.GetIEInstallPath();

                        if (ieInstallPath != string.Empty)
                        {
                            Process.Start(ieInstallPath, argument);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex);
                    }
                }
            };

            // Any clipboard exception shows the failure message box instead of the success one.
            this.lblPlayerCopyVideoUrl.Click += (sender, e) =>
            {
                if (!string.IsNullOrEmpty(this.videoUrl))
                {
                    try
                    {
                        Clipboard.Clear();
                        Clipboard.SetText(this.videoUrl, TextDataFormat.Text);

                        MessageBox.Show(this, "视频链接已复制到剪贴板。", "复制成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch
                    {
                        MessageBox.Show(this, "视频链接复制失败，请重新复制。", "复制失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            };

            // The registry values are keyed by the executable name and are read by the browser
            // control, so they are written before UpdateVideoUrl first sets the Url.
            VideoPlayerForm.SetFeatures(6000);
            this.wbVideoPlayer.IsWebBrowserContextMenuEnabled = false;

            // The setter runs inside a catch-all that ignores any exception, so a failure here
            // never stops construction.
            try
            {
                // 关闭 IE 控件的错误提示窗口
                this.wbVideoPlayer.ScriptErrorsSuppressed = true;
            }
            catch
            {
                ;
            }

            this.UpdateVideoUrl(questionNo, videoUrl);
        }

        /* ========================================================================== */

        /// <summary>
        /// 获取题目编号
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string QuestionNo
        {
            get
            {
                return this.questionNo;
            }
        }

        /// <summary>
        /// 获取标题栏的矩形区域
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        protected Rectangle TitleRectangle
        {
            get
            {
                // Uses the full window width, so invalidating this rectangle repaints the whole
                // title text area.
                return new Rectangle(0, 0, this.Width, this.TitleHeight);
            }
        }

        /// <summary>
        /// 为无边框窗体添加系统菜单、最小化和最大化样式
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;

                // In the designer the base styles are returned unchanged.
                if (!this.DesignMode)
                {
                    /* WS_SYSMENU */
                    createParams.Style |= 0x80000;
                    /* WS_MINIMIZEBOX */
                    createParams.Style |= 0x20000;
                    /* WS_MAXIMIZEBOX */
                    createParams.Style |= 0x10000;
                }

                return createParams;
            }
        }

        /* ========================================================================== */

        /// <summary>
        /// 更新题目编号和视频 URL 数据
        /// </summary>
        /// <param name="questionNo"></param>
        /// <param name="videoUrl"></param>
        public void UpdateVideoUrl(String questionNo, String videoUrl)
        {
            // Nothing is reloaded when both values match the stored ones. The maximize and restore
            // buttons below are synced on every call, even when nothing changed.
            bool qno = this.questionNo != questionNo;
            bool url = this.videoUrl != videoUrl;

            if (qno || url)
            {
                // The title is refreshed when the question number changes or when the stored URL
                // is null. A change in the URL alone keeps the old question number.
                bool first = this.videoUrl == null;

                if (qno || first)
                {
                    this.questionNo = questionNo;
                    this.Invalidate(this.TitleRectangle);
                }

                this.videoUrl = videoUrl;

                // A null or empty URL is stored but leaves the browser page and the QR image as
                // they were. The two try blocks are separate, so an invalid URL (the Uri
                // constructor throws) still gets a QR code attempt.
                if (!string.IsNullOrEmpty(this.videoUrl))
                {
                    try
                    {
                        this.wbVideoPlayer.Url = new Uri(this.videoUrl);
                    }
                    catch(Exception ex)
                    {
                        Logger.LogError("设置视频 Url 时出错：", ex);
                    }

                    try
                    {
                        this.CreateQRCodeImage(this.videoUrl);
                    }
                    catch(Exception ex)
                    {
                        Logger.LogError("生成“扫码看视频”的二维码时出错：", ex);
                    }
                }
            }

            // Keeps the button pair in step with the current window state, since this method is
            // also reached from WM_COPYDATA while the window may be maximized.
            if (this.WindowState == FormWindowState.Maximized)
            {
                this.picMax.Visible = false;
                this.picRestore.Visible = true;
            }
            else
            {
                this.picMax.Visible = true;
                this.picRestore.Visible = false;
            }
        }

        /// <summary>
        /// Encodes the URL's GB2312 bytes as a fixed-version QR symbol, then draws it onto a
        /// 200x200 white canvas. That canvas replaces the PictureBox background image.
        /// </summary>
        private void CreateQRCodeImage(String url)
        {
            QRCodeEncoder qrcodeEncoder = new QRCodeEncoder();

            /* 要编码的数据必须是 BYTE 类型，否则解码会出错 */
            qrcodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;

            /* 编码的图片大小（每像素单位 4 像素） */
            qrcodeEncoder.QRCodeScale = 4;

            /* 二维码的版本为 8，较便于扫描识别 */
            qrcodeEncoder.QRCodeVersion = 8;

            /* 较高的纠错级别以确保可靠性 */
            qrcodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.Q;

            // The encoder's bitmap is disposed at the end of the using block. Only the copy drawn
            // onto the 200x200 canvas is kept.
            using (Bitmap qrcodeBitmap = qrcodeEncoder.Encode(url, Encoding.GetEncoding("GB2312")))
            {
                Bitmap bitmap = new Bitmap(200, 200);

                using (Graphics graphic = Graphics.FromImage(bitmap))
                {
                    /* 添加一个 8 像素的白色边框 */
                    graphic.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphic.SmoothingMode = SmoothingMode.HighQuality;
                    graphic.Clear(Color.White);
                    // The symbol is scaled into 185x185 at offset 8. This leaves an 8-pixel white
                    // margin on the left and top and a 7-pixel margin on the right and bottom (200
                    // - 8 - 185).
                    graphic.DrawImage(qrcodeBitmap, new Rectangle(8, 8, 185, 185), new Rectangle(0, 0, qrcodeBitmap.Width, qrcodeBitmap.Height), GraphicsUnit.Pixel);
                }

                // The new image is assigned before the old one is disposed, so the PictureBox
                // never holds a disposed image.
                Image oldImage = this.picQRCodeImage.BackgroundImage;
                this.picQRCodeImage.BackgroundImage = bitmap;

                /* 释放被替换的旧二维码图片 */
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
            }
        }

        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/ee330720(v=vs.85).aspx
        /// http://stackoverflow.com/questions/7392608/webbrowser-control-and-windows-7-ie8
        /// </summary>
        public static void SetFeatures(uint ieMode)
        {
            // Outside runtime (for example on a design surface) this throws. The throw sits
            // outside the try, so it reaches the caller.
            if (LicenseManager.UsageMode != LicenseUsageMode.Runtime)
            {
                throw new ApplicationException();
            }

            try
            {
                /* 获取程序及其名称 */
                string appName = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
                // Both values are written under HKEY_CURRENT_USER with the process's file name as
                // the value name. The mode passed in is written as a DWORD.
                string browserEmulationKey = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main\FeatureControl\";

                /* 设置 webBrowser 将要模拟的 ie 内核版本信息 */
                // http://msdn.microsoft.com/en-us/library/ms537509.aspx
                // 6000 : Internet Explorer 6 Standards Mode
                // 7000 : Internet Explorer 7 Standards Mode
                // 8000 : Internet Explorer 8
                // 9999 : Internet Explorer 9. Webpages display all available content even if a DOCTYPE directive is missing.
                Registry.SetValue(browserEmulationKey + "FEATURE_BROWSER_EMULATION", appName, ieMode, RegistryValueKind.DWord);

                /* 优化 webBrowser */
                // http://msdn.microsoft.com/en-us/library/ee330730.aspx#browser_emulation
                Registry.SetValue(browserEmulationKey + "FEATURE_ENABLE_CLIPCHILDREN_OPTIMIZATION", appName, 1, RegistryValueKind.DWord);
            }
            catch (Exception ex)
            {
                Logger.LogError("设置注册表（SetFeatures）失败，请手动添加注册表项（HKEY_CURRENT_USER\\Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\HXVideoPlayer.exe，值为十进制6000）：", ex);
            }
        }

        /// <summary>
        /// Returns the registered iexplore path only when that file exists; otherwise it returns an
        /// empty string. A missing key or a registry error also gives an empty string, and the
        /// error is logged.
        /// </summary>
        private static String GetIEInstallPath()
        {
            try
            {
                RegistryKey root = Registry.LocalMachine;
                RegistryKey ieKey = root.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\IEXPLORE.EXE");
                String ieInstallPath = ieKey != null ? ieKey.GetValue("").ToString() : string.Empty;

                return ieInstallPath == string.Empty || File.Exists(ieInstallPath) ? ieInstallPath : string.Empty;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);

                return string.Empty;
            }
        }

        /* ========================================================================== */

        private void WmGetMinMaxInfo(ref Message m)
        {
            // The MINMAXINFO structure is copied out of LParam, changed, and written back with
            // StructureToPtr at the end. Without the write-back, none of the changes take effect.
            Win32.MINMAXINFO mmi = (Win32.MINMAXINFO)Marshal.PtrToStructure(m.LParam, typeof(Win32.MINMAXINFO));

            // When the window is top-most, it maximizes over the whole primary screen, covering
            // the taskbar; otherwise it uses the work area.
            Rectangle rect = !this.TopMost ? SystemInformation.WorkingArea : Screen.PrimaryScreen.Bounds;

            if (this.MaximumSize != Size.Empty)
            {
                mmi.ptMaxTrackSize = (Win32.SIZE)this.MaximumSize;
            }
            else
            {
                // This pushes the 1-pixel border off screen on three sides. For a work area of
                // 0,0,1920x1040, the window sits at (-1,-1) with size 1922x1041. The left, top and
                // right border pixels fall outside the screen, and the bottom border stays
                // visible.
                mmi.ptMaxPosition = (Win32.POINT)new Point(rect.X - 1, rect.Y - 1);
                mmi.ptMaxTrackSize = (Win32.SIZE)new Size(rect.Width + 2, rect.Height + 1);
            }

            mmi.ptMaxSize = new Win32.SIZE(rect.Width + 2, rect.Height + 1);

            if (this.MinimumSize != Size.Empty)
            {
                mmi.ptMinTrackSize = (Win32.SIZE)this.MinimumSize;
            }
            else
            {
                // Only used if MinimumSize is cleared, because the designer sets it to 440x240.
                mmi.ptMinTrackSize = (Win32.SIZE)new Size(380, 220);
            }

            Marshal.StructureToPtr(mmi, m.LParam, false);
        }

        /// <summary>
        /// Sends the restore or maximize system command to its own handle, which WndProc turns into
        /// a WindowState change. It then swaps which of picMax and picRestore is visible.
        /// </summary>
        private void MaximizeOrRestore()
        {
            if (this.WindowState == FormWindowState.Maximized)
            {
                /* 还原窗体 */
                Win32.SendMessage(this.Handle, 0x112, 61728, 0);

                this.picMax.Visible = true;
                this.picRestore.Visible = false;
            }
            else
            {
                /* 最大化窗体 */
                Win32.SendMessage(this.Handle, 0x112, 61488, 0);

                this.picMax.Visible = false;
                this.picRestore.Visible = true;
            }
        }

        /* ========================================================================= */

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // With no button held, it only sets resize cursors. The hover zones are 4 pixels on
            // the edges and 6x6 at the corners, narrower than the 8-pixel zones OnMouseDown uses
            // to start a resize.
            if (e.Button == System.Windows.Forms.MouseButtons.None /* 鼠标左键没有按下 */)
            {
                /* 下、左下、右、右上、左、左上 */
                Rectangle bottomRect = new Rectangle(6, this.Height - 4, this.Width - 12, 4);
                Rectangle bottomLeftRect = new Rectangle(0, this.Height - 6, 6, 6);
                Rectangle bottomRightRect = new Rectangle(this.Width - 6, this.Height - 6, 6, 6);
                Rectangle rightRect = new Rectangle(this.Width - 4, 6, 4, this.Height - 6);
                Rectangle leftRect = new Rectangle(0, 6, 4, this.Height - 6);
                Rectangle topLeftRect = new Rectangle(0, 0, 6, 6);
                Rectangle topRect = new Rectangle(6, 0, this.Width - 12, 4);
                Rectangle topRightRect = new Rectangle(this.Width - 6, 0, 6, 6);

                // The checks run in order and the first match wins. The bottom corners are tested
                // before the left and right strips that overlap them, so a corner shows the
                // diagonal cursor.
                if (this.WindowState != FormWindowState.Maximized)
                {
                    /* 下 */
                    if (bottomRect.Contains(e.Location))
                    {
                        Cursor.Current = Cursors.SizeNS;
                        return;
                    }

                    /* 左下 */
                    if (bottomLeftRect.Contains(e.Location))
                    {
                        Cursor.Current = Cursors.SizeNESW;
                        return;
                    }

                    /* 右下 */
                    if (bottomRightRect.Contains(e.Location))
                    {
                        Cursor.Current = Cursors.SizeNWSE;
                        return;
                    }

                    /* 右 */
                    if (rightRect.Contains(e.Location))
                    {
                        Cursor.Current = Cursors.SizeWE;
                        return;
                    }

                    /* 左 */
                    if (leftRect.Contains(e.Location))
                    {
                        Cursor.Current = Cursors.SizeWE;
                        return;
                    }

                    /* 左上 */
                    if (topLeftRect.Contains(e.Location))
                    {
                        Cursor.Current = Cursors.SizeNWSE;
                        return;
                    }

                    /* 上 */
                    if (topRect.Contains(e.Location))
                    {
                        Cursor.Current = Cursors.SizeNS;
                        return;
                    }

                    /* 右上 */
                    if (topRightRect.Contains(e.Location))
                    {
                        Cursor.Current = Cursors.SizeNESW;
                        return;
                    }
                }
            }
            else
            {
                // Drags only when the press and the current point are both within the title-bar
                // height, the window is not maximized, and X stays 3 or more pixels inside each
                // side edge. This keeps edge presses for resizing.
                if (e.Button == System.Windows.Forms.MouseButtons.Left && !(this.WindowState == FormWindowState.Maximized || this.downPoint.IsEmpty || this.downPoint.Y > this.TitleHeight || e.Y > this.TitleHeight || e.X <= 2 || e.X >= this.Width - 3))
                {
                    /* 此消息是在窗体的标题栏区域按下鼠标左键后移动鼠标触发的，移动窗体 */
                    Win32.ReleaseCapture();

                    // Releasing capture first lets the system move command take over the mouse;
                    // the system then runs the drag itself.
                    Win32.SendMessage(this.Handle, 0x112, 61449, 0);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            /* 将窗体置于最前面 */
            this.BringToFront();

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Recorded before the resize checks. OnMouseMove later checks this point to decide
                // whether a drag started in the title bar.
                this.downPoint = e.Location;
            }

            // Each 8-pixel edge or corner zone sends its own system size command, so the system
            // performs the drag-resize from that side. The bottom and bottom-corner zones are
            // tested before the left, right and top zones.
            if (this.WindowState != FormWindowState.Maximized)
            {
                /* 下、左下、右、右上、左、左上 */
                Rectangle bottomRect = new Rectangle(8, this.Height - 8, this.Width - 16, 8);
                Rectangle bottomLeftRect = new Rectangle(0, this.Height - 8, 8, 8);
                Rectangle bottomRightRect = new Rectangle(this.Width - 8, this.Height - 8, 8, 8);
                Rectangle rightRect = new Rectangle(this.Width - 8, 8, 8, this.Height - 16);
                Rectangle leftRect = new Rectangle(0, 8, 8, this.Height - 16);
                Rectangle topLeftRect = new Rectangle(0, 0, 8, 8);
                Rectangle topRect = new Rectangle(8, 0, this.Width - 16, 8);
                Rectangle topRightRect = new Rectangle(this.Width - 8, 0, 8, 8);

                /* 下 */
                if (bottomRect.Contains(e.Location))
                {
                    Cursor.Current = Cursors.SizeNS;

                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        Win32.ReleaseCapture();
                        Win32.SendMessage(this.Handle, 0x112, 61446, 0);
                    }

                    return;
                }

                /* 左下 */
                if (bottomLeftRect.Contains(e.Location))
                {
                    Cursor.Current = Cursors.SizeNESW;
                    
                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        Win32.ReleaseCapture();
                        Win32.SendMessage(this.Handle, 0x112, 61447, 0);
                    }

                    return;
                }

                /* 右下 */
                if (bottomRightRect.Contains(e.Location))
                {
                    Cursor.Current = Cursors.SizeNWSE;
                    
                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        Win32.ReleaseCapture();
                        Win32.SendMessage(this.Handle, 0x112, 61448, 0);
                    }

                    return;
                }

                /* 右 */
                if (rightRect.Contains(e.Location))
                {
                    Cursor.Current = Cursors.SizeWE;
                    
                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        Win32.ReleaseCapture();
                        Win32.SendMessage(this.Handle, 0x112, 61442, 0);
                    }

                    return;
                }

                /* 左 */
                if (leftRect.Contains(e.Location))
                {
                    Cursor.Current = Cursors.SizeWE;
                    
                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        Win32.ReleaseCapture();
                        Win32.SendMessage(this.Handle, 0x112, 61441, 0);
                    }

                    return;
                }

                /* 左上 */
                if (topLeftRect.Contains(e.Location))
                {
                    Cursor.Current = Cursors.SizeNWSE;
                    
                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        Win32.ReleaseCapture();
                        Win32.SendMessage(this.Handle, 0x112, 61444, 0);
                    }

                    return;
                }

                /* 上 */
                if (topRect.Contains(e.Location))
                {
                    Cursor.Current = Cursors.SizeNS;
                    
                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        Win32.ReleaseCapture();
                        Win32.SendMessage(this.Handle, 0x112, 61443, 0);
                    }

                    return;
                }

                /* 右上 */
                if (topRightRect.Contains(e.Location))
                {
                    Cursor.Current = Cursors.SizeNESW;
                    
                    if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        Win32.ReleaseCapture();
                        Win32.SendMessage(this.Handle, 0x112, 61445, 0);
                    }

                    return;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Clearing the point ends any title-bar drag, so later moves with the button held
            // elsewhere do not move the window.
            this.downPoint = Point.Empty;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        /// <summary>
        /// 鼠标双击事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            // The 8-pixel margins at each end keep double-clicks on the resize zones from toggling
            // maximize.
            if (e.Button == System.Windows.Forms.MouseButtons.Left /* 鼠标左键按下 */ && /* 鼠标在标题栏（除去两端边框）区域双击时自动最大化或还原窗体 */e.Y <= this.TitleHeight && e.X >= 8 && e.X <= this.Width - 8)
            {
                this.MaximizeOrRestore();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // Set before Refresh so that the synchronous repaint below rebuilds the rounded region
            // for the new size.
            this.createRoundRect = true;

            base.OnResize(e);

            this.Refresh();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            Graphics g = e.Graphics;

            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = SmoothingMode.HighQuality;

            /* 填充窗体为白色背景 */
            g.Clear(Color.FromArgb(248, 253, 255));

            int width = this.Width, height = this.Height;

            /* 绘制标题栏背景 */
            g.DrawImage(this.BackgroundImages[0], new Rectangle(0, 0, 160, this.TitleHeight), new Rectangle(0, 0, 160, this.TitleHeight), GraphicsUnit.Pixel);
            // The right cap is drawn from the right edge, so it follows the title buttons, which
            // are anchored top-right.
            g.DrawImage(this.BackgroundImages[2], new Rectangle(width - 235, 0, 235, this.TitleHeight), new Rectangle(0, 0, 235, this.TitleHeight), GraphicsUnit.Pixel);

            using (ImageAttributes imgAttrs = new ImageAttributes())
            {
                imgAttrs.SetWrapMode(WrapMode.TileFlipXY);
                // The 1-pixel column is tiled with flipping across width - 395 pixels. A width of
                // 1280 gives 885 pixels. The 440-pixel minimum width keeps this span positive (45
                // pixels).
                g.DrawImage(this.BackgroundImages[1], new Rectangle(160, 0, width - 160 - 235, this.TitleHeight), 0, 0, width - 160 - 235, this.TitleHeight, GraphicsUnit.Pixel, imgAttrs);
            }

            /* 绘制窗体边框 */
            using (Pen borderPen = new Pen(Color.FromArgb(0, 51, 102)))
            {
                g.DrawRectangle(borderPen, new Rectangle(0, 0, width - 1, height - 1));
            }

            /* 绘制窗体图标 */
            g.DrawIcon(this.Icon, new Rectangle(9, (this.TitleHeight - 16) / 2, 16, 16));

            /* 绘制窗体标题文本 */
            string titleText = string.Format("视频解析在线播放{0}", !string.IsNullOrEmpty(this.questionNo) ? string.Format(" - 第 {0} 题", this.questionNo) : "");

            using (Font textFont = new Font("微软雅黑", 9.0F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134))))
            {
                // The text starts right of the icon at x = 28 and stops 40 pixels before the right
                // edge.
                Win32.DrawText(g, titleText, Color.Black, textFont, new Rectangle(28, 0, width - 28 - 40, this.TitleHeight), ContentAlignment.MiddleLeft);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Runs only on the first paint after a resize, not on every paint.
            if (createRoundRect)
            {
                Helper.CreateRoundRectControl(this, new int[] { 1, 2, 4, 2 }, 20);

                this.createRoundRect = false;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Handles the min/max-info message itself and takes over four system commands. All
            // other messages and commands, including move and size, go to the base handler.
            switch (m.Msg)
            {
                case 0x0024:
                    /* 获取或设置窗体的最大化及最小化大小或分辨率 */
                    this.WmGetMinMaxInfo(ref m);
                    break;
                case 0x0112:
                    /* 处理系统命令消息 */
                    IntPtr param = m.WParam;

                    // Maximize, minimize and restore become WindowState changes, and close becomes
                    // a WM_CLOSE sent to this window. Other command values fall through to the
                    // base handler, so values that differ from these four also go there.
                    switch (param.ToInt32())
                    {
                        case 61536:
                            /* 收到关闭窗体的命令，发送 WM_CLOSE 消息关闭窗体 */
                            Win32.SendMessage(this.Handle, 0x0010, 0, 0);
                            break;
                        case 61488:
                            /* 最大化窗体 */
                            this.WindowState = FormWindowState.Maximized;
                            break;
                        case 61472:
                            /* 最小化窗体 */
                            this.WindowState = FormWindowState.Minimized;
                            break;
                        case 61728:
                            /* 还原窗体 */
                            this.WindowState = FormWindowState.Normal;
                            break;
                        default:
                            base.WndProc(ref m);
                            break;
                    }

                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void DefWndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case (int)Win32.MSG.WM_COPYDATA:
                    try
                    {
                        // The payload is the question number and the URL joined by ||~*~||. For
                        // example, 12||~*~|| followed by a URL gives ("12", that URL).
                        COPYDATASTRUCT copy = (COPYDATASTRUCT)m.GetLParam(new COPYDATASTRUCT().GetType());
                        String data = copy.lpData;
                        String[] array = data.Split(new string[] { "||~*~||" }, StringSplitOptions.None);

                        // With fewer than two parts, nothing changes. Parts after the second are
                        // ignored, and any error is logged without reaching the sender.
                        if (array.Length >= 2)
                        {
                            this.UpdateVideoUrl(array[0], array[1]);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("处理传递的视频消息数据时出错：", ex);
                    }

                    break;
                default:
                    base.DefWndProc(ref m);
                    break;
            }
        }
    }
}
