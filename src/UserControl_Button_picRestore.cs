/*
 * An image-only button whose background switches between normal, hover and pressed pictures on
 * mouse events, showing a tooltip while the pointer is over it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace HXVideoPlayer
{
    [DefaultEvent("Click")]//双击事件的名称
    public partial class UserControl_Button_picRestore: UserControl
    {
        /// <summary>
        /// One ToolTip per button instance, reused on every hover.
        /// </summary>
        ToolTip tt = new ToolTip();
        public UserControl_Button_picRestore()
        {
            InitializeComponent();
            // Turning off Selectable keeps the button from taking keyboard focus when clicked.
            SetStyle(ControlStyles.Selectable, false);
        }

        private void picRestore_MouseEnter(object sender, EventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_Restore_1;//向上还原
            tt.RemoveAll();
            tt.SetToolTip(this, "还原");
        }

        private void picRestore_MouseLeave(object sender, EventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_Restore;
        }

        private void picRestore_MouseDown(object sender, MouseEventArgs e)
        {
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_Restore_down;//按下还原
        }

        private void picRestore_MouseUp(object sender, MouseEventArgs e)
        {
            // Release goes back to the hover image rather than the normal one, because MouseLeave
            // covers the pointer leaving.
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_Restore_1;//向上还原
        }
    }
}
