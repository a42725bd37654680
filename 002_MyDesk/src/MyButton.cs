/*
 * A 78x29 image button whose caption label and background picture cover the whole control, so
 * their mouse events are routed to the control's own. Hovering swaps the background between two
 * resource images. Callers subscribe to the click and MyMouseDown events, which OnClick and
 * OnMouseDown raise before the base handlers run.
 */
using System;
using System.Windows.Forms;
using System.Media;

namespace MyDesk
{
    /// <summary>
    /// 自定义控件 OList
    /// </summary>
    /// 
    public class MyButton : UserControl
    {
        private System.Windows.Forms.PictureBox picturebg;
        public System.Windows.Forms.Label labeltxt;
        private System.ComponentModel.IContainer components = null;

        public MyButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The caption is stored in the label, so setting Text changes what is shown, and the
        /// AutoSize label resizes to fit it.
        /// </summary>
        public override string Text
        {
            get { return labeltxt.Text; }
            set { labeltxt.Text = value; }
        }

        public int Id
        {
            set { _Id = value; }
            get { return _Id; }
        }


        private void labeltxt_MouseEnter(object sender, EventArgs e)
        {
            picturebg.BackgroundImage = MyDesk.Properties.Resources.but_bg_click;
        }

        private void labeltxt_MouseLeave(object sender, EventArgs e)
        {
            picturebg.BackgroundImage = MyDesk.Properties.Resources.ButtonBackground;
        }

        /// <summary>
        /// Private backing delegates for the public click and MyMouseDown events. Each is null
        /// until something subscribes, hence the null checks before raising.
        /// </summary>
        private event ClickEventHandler clickHandler;
        private event MouseDownEventHandler mouseDownHandler;

        //声明并初始化该控件的事件
        public event ClickEventHandler click
        {
            add { clickHandler += value; }
            remove { clickHandler -= value; }
        }

        public event MouseDownEventHandler MyMouseDown
        {
            add { mouseDownHandler += value; }
            remove { mouseDownHandler -= value; }
        }

        //添加事件
        protected override void OnClick(EventArgs e)
        {
            // Subscribers of click run before the standard Click event raised by base.OnClick.
            if (clickHandler != null) clickHandler(this, e);
            base.OnClick(e);
        }
        

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (mouseDownHandler != null) mouseDownHandler(this, e);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// The label and the background picture cover the control, so their left clicks and
        /// mouse-downs are forwarded to act as the control's own; a right click only opens the
        /// context menu.
        /// </summary>
        private void labeltxt_Click(object sender, EventArgs e)
        {
            if (((MouseEventArgs)e).Button == MouseButtons.Left)
                this.OnClick(e);
        }

        private void labeltxt_MouseDown(object sender, MouseEventArgs e)
        {
            // Every mouse button is forwarded here, unlike clicks, so MyMouseDown also fires for
            // right and middle presses.
            this.OnMouseDown(e);
        }

        private int _Id;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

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
            this.labeltxt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labeltxt_MouseDown);
            this.labeltxt.MouseEnter += new System.EventHandler(this.labeltxt_MouseEnter);
            // 
            // picturebg
            // 
            this.picturebg.BackgroundImage = MyDesk.Properties.Resources.ButtonBackground;
            this.picturebg.Location = new System.Drawing.Point(0, 0);
            this.picturebg.Name = "picturebg";
            this.picturebg.Size = new System.Drawing.Size(78, 29);
            this.picturebg.TabIndex = 8;
            this.picturebg.TabStop = false;
            this.picturebg.MouseLeave += new System.EventHandler(this.labeltxt_MouseLeave);
            this.picturebg.Click += new System.EventHandler(this.labeltxt_Click);
            this.picturebg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labeltxt_MouseDown);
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
    }
    #region 自定义事件参数
    /// <summary>
    /// Signatures for MyButton's click and MyMouseDown events, matching EventHandler and
    /// MouseEventHandler.
    /// </summary>
    public delegate void ClickEventHandler(object sender, EventArgs e);
    public delegate void MouseDownEventHandler(object sender, MouseEventArgs e);
    #endregion
}
