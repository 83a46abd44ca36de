/*
 * A Label that, while the pointer is over it, can add an underline to its current font and shows
 * the ToolTip property's text through one private ToolTip component; on leave it removes only the
 * underline.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HXVideoPlayer
{
    /// <summary>
    /// 鼠标悬停时可显示下划线和提示文本的标签
    /// </summary>
    public class LabelEx : Label
    {
        System.Windows.Forms.ToolTip tt = new System.Windows.Forms.ToolTip();

        /// <summary>
        /// 鼠标悬停时是否显示下划线
        /// </summary>
        [DefaultValue(false)]
        public bool HoverUnderline { get; set; }

        /// <summary>
        /// 鼠标悬停时显示的提示文本
        /// </summary>
        [DefaultValue(null)]
        public string ToolTip { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            if (this.HoverUnderline)
            {
                // Or-ing in Underline keeps any bold or italic style, and leave clears just that
                // bit with & ~.
                this.Font = new Font(this.Font, this.Font.Style | FontStyle.Underline);
            }

            // RemoveAll drops the earlier registration, so each hover shows the current ToolTip
            // text even if it has changed since then.
            tt.RemoveAll();
            tt.SetToolTip(this, this.ToolTip);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (this.HoverUnderline)
            {
                this.Font = new Font(this.Font, this.Font.Style & ~FontStyle.Underline);
            }
        }
    }
}
