namespace HXVideoPlayer
{
    partial class UserControl_Button_picMax
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UserControl_Button_picMax
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = HXVideoPlayer.Properties.Resources.pic_max;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DoubleBuffered = true;
            this.Name = "UserControl_Button_picMax";
            this.Size = new System.Drawing.Size(28, 17);
            this.MouseLeave += new System.EventHandler(this.picMax_MouseLeave);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMax_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMax_MouseUp);
            this.MouseEnter += new System.EventHandler(this.picMax_MouseEnter);
            this.ResumeLayout(false);
        }
    }
}
