/*
 * Image button whose background follows the mouse: resting picture at start and on leave, hover
 * picture on enter and release, pressed picture on press. InitializeComponent sets the first
 * picture and wires these handlers; Click is only marked as the designer's default event, with no
 * Click logic here.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace HXVideoPlayer
{
    [DefaultEvent("Click")]//双击事件的名称
    public partial class UserControl_Button_picExit: UserControl
    {
        ToolTip tt = new ToolTip();
        public UserControl_Button_picExit()
        {
            InitializeComponent();
            // With Selectable off, clicking the button leaves keyboard focus where it was.
            SetStyle(ControlStyles.Selectable, false);
        }

        private void picExit_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_close_1;//向上关闭
            // Cleared first so each entry leaves just one text registered.
            tt.RemoveAll();
            tt.SetToolTip(this, "关闭");
        }

        private void picExit_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_close;
        }

        private void picExit_MouseDown(object sender, MouseEventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_close_down;//按下关闭
        }

        private void picExit_MouseUp(object sender, MouseEventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_close_1;//向上关闭
        }
    }
}
