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
    public partial class UserControl_Button_picHold: UserControl
    {
        ToolTip tt = new ToolTip();
        public UserControl_Button_picHold()
        {
            InitializeComponent();
            // With Selectable off, clicking the button leaves keyboard focus where it was.
            SetStyle(ControlStyles.Selectable, false);
        }

        private void picHold_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_Hold_1;//向上取消置顶
            // Cleared first so each entry leaves just one text registered here.
            tt.RemoveAll();
            tt.SetToolTip(this, "取消置顶");
        }

        private void picHold_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_Hold;
        }

        private void picHold_MouseDown(object sender, MouseEventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_Hold_down;//按下取消置顶
        }

        private void picHold_MouseUp(object sender, MouseEventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_Hold_1;//向上取消置顶
        }
    }
}
