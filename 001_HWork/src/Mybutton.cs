/*
 * A small clickable button made of a label placed over a background picture. Hovering over either
 * part swaps the background image. Clicking either part goes through OnClick, which raises the
 * custom click event before the standard Click. Text reads and writes the label's text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace HWork
{
    public class MyButton : System.Windows.Forms.UserControl
    {
        private Label labeltxt;
        private PictureBox picturebg;

        #region 重写Text属性

        /// <summary>
        /// The text lives only in labeltxt, so Text can be used only after the constructor has run
        /// InitializeComponent.
        /// </summary>
        public override string Text
        {
            get { return this.labeltxt.Text; }
            set { this.labeltxt.Text = value; }
        }

        #endregion
        #region 自定义事件

        public event ClickEventHandler click;  //创建事件
        /// <summary>
        /// The custom event fires first, then base.OnClick raises the standard Click; clicks on the
        /// label or picture reach this method through labeltxt_Click.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (click != null) click(this, e);
            base.OnClick(e);
        }

        #endregion
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public MyButton()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.labeltxt = new System.Windows.Forms.Label();
            this.picturebg = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picturebg)).BeginInit();
            this.SuspendLayout();
            // 
            // labeltxt
            // 
            this.labeltxt.AutoSize = true;
            this.labeltxt.BackColor = System.Drawing.Color.LemonChiffon;
            this.labeltxt.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labeltxt.Location = new System.Drawing.Point(11, 8);
            this.labeltxt.Name = "labeltxt";
            this.labeltxt.Size = new System.Drawing.Size(0, 12);
            this.labeltxt.TabIndex = 9;
            this.labeltxt.MouseLeave += new System.EventHandler(this.labeltxt_MouseLeave);
            this.labeltxt.Click += new System.EventHandler(this.labeltxt_Click);
            this.labeltxt.MouseEnter += new System.EventHandler(this.labeltxt_MouseEnter);
            // 
            // picturebg
            // 
            this.picturebg.BackgroundImage = global::HWork.Properties.Resources.but_bg;
            this.picturebg.Location = new System.Drawing.Point(0, 0);
            this.picturebg.Name = "picturebg";
            this.picturebg.Size = new System.Drawing.Size(78, 29);
            this.picturebg.TabIndex = 8;
            this.picturebg.TabStop = false;
            this.picturebg.MouseLeave += new System.EventHandler(this.labeltxt_MouseLeave);
            this.picturebg.Click += new System.EventHandler(this.labeltxt_Click);
            this.picturebg.MouseEnter += new System.EventHandler(this.labeltxt_MouseEnter);
            // 
            // MyButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labeltxt);
            this.Controls.Add(this.picturebg);
            this.Name = "MyButton";
            this.Size = new System.Drawing.Size(78, 29);
            ((System.ComponentModel.ISupportInitialize)(this.picturebg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void labeltxt_MouseEnter(object sender, EventArgs e)
        {
            // Both children share these hover handlers, so moving from the picture onto the label
            // raises leave and then enter, and the hover image stays shown.
            this.picturebg.BackgroundImage = global::HWork.Properties.Resources.but_bg_click;
        }

        private void labeltxt_MouseLeave(object sender, EventArgs e)
        {
            this.picturebg.BackgroundImage = global::HWork.Properties.Resources.but_bg;
        }

        private void labeltxt_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

    }
    #region 自定义事件参数
    public delegate void ClickEventHandler(object sender, EventArgs e);
    #endregion

}
