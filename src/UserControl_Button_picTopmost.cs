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
    public partial class UserControl_Button_picTopmost: UserControl
    {
        ToolTip tt = new ToolTip();
        public UserControl_Button_picTopmost()
        {
            InitializeComponent();
            // With Selectable off, clicking the button leaves keyboard focus where it was.
            SetStyle(ControlStyles.Selectable, false);
        }

        private void picTopmost_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_Topmost_1;//向上置顶
            // Cleared first so each entry leaves just one text registered here.
            tt.RemoveAll();
            tt.SetToolTip(this, "置顶");
        }

        private void picTopmost_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_Topmost;
        }

        private void picTopmost_MouseDown(object sender, MouseEventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_Topmost_down;//按下置顶
        }

        private void picTopmost_MouseUp(object sender, MouseEventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_Topmost_1;//向上置顶
        }
    }
}
