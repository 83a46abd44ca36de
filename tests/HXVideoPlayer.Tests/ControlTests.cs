/*
 * Checks the mouse feedback of the title-bar buttons and of LabelEx links. Each table row pairs a
 * button with its normal, hover and pressed bitmaps and its tooltip. The test then drives enter,
 * down, up and leave through Raise and checks BackgroundImage after each step. The link test
 * checks that the underline toggles and reads the tooltip from the private tt field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HXVideoPlayer.Properties;
using Xunit;
using static HXVideoPlayer.Tests.TestHelper;

namespace HXVideoPlayer.Tests
{
    public class ControlTests
    {
        [Fact]
        public void TitleButtons_SwapImagesAndShowTooltips()
        {
            var buttons = new (Control button, Bitmap normal, Bitmap hover, Bitmap down, string tip)[]
            {
                (new UserControl_Button_picExit(), Resources.pic_close, Resources.pic_close_1, Resources.pic_close_down, "关闭"),
                (new UserControl_Button_picMax(), Resources.pic_max, Resources.pic_max_1, Resources.pic_max_down, "最大化"),
                (new UserControl_Button_picMin(), Resources.pic_mini, Resources.pic_mini_1, Resources.pic_mini_down, "最小化"),
                (new UserControl_Button_picRestore(), Resources.pic_Restore, Resources.pic_Restore_1, Resources.pic_Restore_down, "还原"),
                (new UserControl_Button_picHold(), Resources.pic_Hold, Resources.pic_Hold_1, Resources.pic_Hold_down, "取消置顶"),
                (new UserControl_Button_picTopmost(), Resources.pic_Topmost, Resources.pic_Topmost_1, Resources.pic_Topmost_down, "置顶"),
            };
            foreach (var b in buttons)
            {
                // Each control is sized exactly to its normal image, which is drawn unscaled.
                Assert.Equal(b.normal.Size, b.button.Size);
                // Resources getters build a new Bitmap on every access, so images are compared
                // through Pixel rather than by reference.
                Assert.Equal(Pixel(b.normal), Pixel(b.button.BackgroundImage));
                Raise(b.button, "OnMouseEnter");
                Assert.Equal(Pixel(b.hover), Pixel(b.button.BackgroundImage));
                Assert.Equal(b.tip, Field<ToolTip>(b.button, "tt").GetToolTip(b.button));
                Raise(b.button, "OnMouseDown", Mouse(1, 1));
                Assert.Equal(Pixel(b.down), Pixel(b.button.BackgroundImage));
                Raise(b.button, "OnMouseUp", Mouse(1, 1));
                // Releasing the mouse returns to the hover image, not the normal one, because the
                // pointer is still over the button.
                Assert.Equal(Pixel(b.hover), Pixel(b.button.BackgroundImage));
                Raise(b.button, "OnMouseLeave");
                Assert.Equal(Pixel(b.normal), Pixel(b.button.BackgroundImage));
            }
        }

        [Fact]
        public void Links_UnderlineOnHoverAndShowTooltip()
        {
            using (VideoPlayerForm form = new VideoPlayerForm("12", Url))
            {
                LabelEx link = Field<LabelEx>(form, "lblPlayerOpenInBrowser");
                Assert.False(link.Font.Underline);
                Raise(link, "OnMouseEnter");
                Assert.True(link.Font.Underline);
                Assert.Equal("在浏览器中打开视频并播放", Field<ToolTip>(link, "tt").GetToolTip(link));
                Raise(link, "OnMouseLeave");
                Assert.False(link.Font.Underline);

                // 不要求下划线的标签保持原样
                LabelEx plain = new LabelEx { Font = link.Font };
                Raise(plain, "OnMouseEnter");
                Assert.False(plain.Font.Underline);
            }
        }
    }
}
