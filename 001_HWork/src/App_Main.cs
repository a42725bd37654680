/*
 * Hosts the borderless main window and its tray icon. It shapes the window from the background
 * bitmap and lets the user drag it by the top 30 pixels. The central panel switches between lazily
 * created Bing and Remind views and plug-in controls. On load it reads Config.xml beside the
 * executable to get the local version and a list of items; each item names an assembly file whose
 * MyControl type is loaded and given a MyButton in the left panel. A timer then fires once after
 * three seconds to fetch update.xml from the configured host and offer an Update window when the
 * versions differ.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Net;
using System.Xml;
using IControl;
using System.Reflection;
using MyDesk;

namespace HWork
{
    public class App_Main : System.Windows.Forms.Form
    {
        #region 单例 消除 new 创建对象

        /// <summary>
        /// Backing fields for the lazily created views; each stays null until its property is first
        /// read.
        /// </summary>
        Bing bing;
        Remind remind;

        /// <summary>
        /// Creates the Bing view on first access, adds it to panelMain and docks it to fill; later
        /// reads return the same instance, so nothing else constructs it.
        /// </summary>
        internal Bing Bing_UI
        {
            get
            {
                if (bing == null)
                {
                    bing = new Bing();
                    this.panelMain.Controls.Add(bing);
                    bing.Dock = DockStyle.Fill;

                }
                return bing;
            }
        }

        /// <summary>
        /// Same lazy pattern as Bing_UI; the exit handlers also read this property, so exiting
        /// creates the Remind view if it was never shown.
        /// </summary>
        internal Remind Remind_UI
        {
            get
            {
                if (remind == null)
                {
                    remind = new Remind();
                    this.panelMain.Controls.Add(remind);
                    remind.Dock = DockStyle.Fill;

                }
                return remind;
            }
        }

        #endregion
        /// <summary>
        /// Filled by LoadControl from the first version element of Config.xml and empty until then;
        /// HasUpdate compares the server's version string against it.
        /// </summary>
        public string version = "";
        private System.Windows.Forms.NotifyIcon notify;
        private System.Windows.Forms.PictureBox pictureAsk;
        private System.Windows.Forms.PictureBox pictureMix;
        private System.Windows.Forms.PictureBox pictureClose;
        private System.Windows.Forms.Label labeltitle;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private MyButton myBing;
        private MyButton myRemind;
        private System.Windows.Forms.Panel panelMain;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ContextMenuStrip context;
        private ToolStripMenuItem 显示ToolStripMenuItem;
        private ToolStripMenuItem 退出ToolStripMenuItem;
        private Panel panelleft;
        private ToolStripMenuItem 更新ToolStripMenuItem;
        public string user;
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(App_Main));
            this.notify = new System.Windows.Forms.NotifyIcon(this.components);
            this.context = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.显示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.更新ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureAsk = new System.Windows.Forms.PictureBox();
            this.pictureMix = new System.Windows.Forms.PictureBox();
            this.pictureClose = new System.Windows.Forms.PictureBox();
            this.labeltitle = new System.Windows.Forms.Label();
            this.panelMain = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelleft = new System.Windows.Forms.Panel();
            this.myRemind = new HWork.MyButton();
            this.myBing = new HWork.MyButton();
            this.context.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureAsk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureMix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // notify
            // 
            this.notify.ContextMenuStrip = this.context;
            this.notify.Icon = ((System.Drawing.Icon)(resources.GetObject("notify.Icon")));
            this.notify.Text = "HWork 健康工作从这里开始";
            this.notify.Visible = true;
            this.notify.DoubleClick += new System.EventHandler(this.notify_DoubleClick);
            // 
            // context
            // 
            this.context.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.显示ToolStripMenuItem,
            this.更新ToolStripMenuItem,
            this.退出ToolStripMenuItem});
            this.context.Name = "context";
            this.context.ShowImageMargin = false;
            this.context.Size = new System.Drawing.Size(74, 70);
            // 
            // 显示ToolStripMenuItem
            // 
            this.显示ToolStripMenuItem.Name = "显示ToolStripMenuItem";
            this.显示ToolStripMenuItem.Size = new System.Drawing.Size(73, 22);
            this.显示ToolStripMenuItem.Text = "打开";
            this.显示ToolStripMenuItem.Click += new System.EventHandler(this.显示ToolStripMenuItem_Click);
            // 
            // 更新ToolStripMenuItem
            // 
            this.更新ToolStripMenuItem.Name = "更新ToolStripMenuItem";
            this.更新ToolStripMenuItem.Size = new System.Drawing.Size(73, 22);
            this.更新ToolStripMenuItem.Text = "升级";
            this.更新ToolStripMenuItem.Click += new System.EventHandler(this.更新ToolStripMenuItem_Click);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(73, 22);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // pictureAsk
            // 
            this.pictureAsk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureAsk.Image = global::HWork.Properties.Resources.ask;
            this.pictureAsk.Location = new System.Drawing.Point(540, 12);
            this.pictureAsk.Name = "pictureAsk";
            this.pictureAsk.Size = new System.Drawing.Size(10, 10);
            this.pictureAsk.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureAsk.TabIndex = 0;
            this.pictureAsk.TabStop = false;
            this.pictureAsk.Click += new System.EventHandler(this.pictureAsk_Click);
            // 
            // pictureMix
            // 
            this.pictureMix.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureMix.Image = global::HWork.Properties.Resources.mix;
            this.pictureMix.Location = new System.Drawing.Point(556, 12);
            this.pictureMix.Name = "pictureMix";
            this.pictureMix.Size = new System.Drawing.Size(8, 8);
            this.pictureMix.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureMix.TabIndex = 1;
            this.pictureMix.TabStop = false;
            this.pictureMix.Click += new System.EventHandler(this.pictureMix_Click);
            // 
            // pictureClose
            // 
            this.pictureClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureClose.Image = global::HWork.Properties.Resources.x;
            this.pictureClose.Location = new System.Drawing.Point(570, 12);
            this.pictureClose.Name = "pictureClose";
            this.pictureClose.Size = new System.Drawing.Size(11, 10);
            this.pictureClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureClose.TabIndex = 2;
            this.pictureClose.TabStop = false;
            this.pictureClose.Click += new System.EventHandler(this.pictureClose_Click);
            // 
            // labeltitle
            // 
            this.labeltitle.AutoSize = true;
            this.labeltitle.BackColor = System.Drawing.Color.Transparent;
            this.labeltitle.Location = new System.Drawing.Point(90, 17);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new System.Drawing.Size(41, 12);
            this.labeltitle.TabIndex = 3;
            this.labeltitle.Text = "label1";
            // 
            // panelMain
            // 
            this.panelMain.Location = new System.Drawing.Point(96, 40);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(490, 275);
            this.panelMain.TabIndex = 13;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::HWork.Properties.Resources.s_logo;
            this.pictureBox1.Location = new System.Drawing.Point(13, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(80, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 14;
            this.pictureBox1.TabStop = false;
            // 
            // panelleft
            // 
            this.panelleft.Location = new System.Drawing.Point(12, 87);
            this.panelleft.Name = "panelleft";
            this.panelleft.Size = new System.Drawing.Size(78, 190);
            this.panelleft.TabIndex = 15;
            // 
            // myRemind
            // 
            this.myRemind.Location = new System.Drawing.Point(12, 61);
            this.myRemind.Name = "myRemind";
            this.myRemind.Size = new System.Drawing.Size(78, 29);
            this.myRemind.TabIndex = 11;
            // 
            // myBing
            // 
            this.myBing.Location = new System.Drawing.Point(12, 35);
            this.myBing.Name = "myBing";
            this.myBing.Size = new System.Drawing.Size(78, 29);
            this.myBing.TabIndex = 10;
            // 
            // App_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::HWork.Properties.Resources.big_bg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(592, 298);
            this.Controls.Add(this.panelleft);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.myRemind);
            this.Controls.Add(this.myBing);
            this.Controls.Add(this.labeltitle);
            this.Controls.Add(this.pictureClose);
            this.Controls.Add(this.pictureMix);
            this.Controls.Add(this.pictureAsk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "App_Main";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HWork健康工作专家";
            this.Load += new System.EventHandler(this.App_Main_Load);
            this.context.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureAsk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureMix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Drag state, set only when the left button goes down in the top 30 client pixels and
        /// cleared on left button up.
        /// </summary>
        private bool isMouseDown = false;
        /// <summary>
        /// Negative offset from the cursor to the form's top-left corner; adding it to the screen
        /// cursor position gives the new Location.
        /// </summary>
        private Point mouseOffset;
        public App_Main()
        {
            InitializeComponent();

            // Runs after InitializeComponent and gives BitmapRegion the same image the form uses
            // as its stretched background.
            BitmapRegion.CreateControlRegion(this, HWork.Properties.Resources.big_bg);
        }

        private void thisMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only a press in the top strip, which holds the logo and title buttons, starts a
                // drag; a press lower down leaves isMouseDown false.
                if (e.Location.Y < 30)
                {
                    int xOffset;
                    int yOffset;

                    // Example: a press at client (200, 10) with a 4 x 4 frame border gives an
                    // offset of (-204, -14), so a cursor at screen (800, 300) moves the form to
                    // (596, 286).
                    xOffset = -e.X - SystemInformation.FrameBorderSize.Width;
                    yOffset = -e.Y - SystemInformation.FrameBorderSize.Height;
                    mouseOffset = new Point(xOffset, yOffset);
                    isMouseDown = true;
                }
            }
        }

        private void thisMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (isMouseDown)
            {
                // Uses the screen cursor position instead of e.Location, because e.Location is
                // relative to the form that is itself moving.
                Point mousePos = Control.MousePosition;
                mousePos.Offset(mouseOffset.X, mouseOffset.Y);
                Location = mousePos;
            }
        }

        private void thisMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = false;
                // After a drag the left and top edges are kept at 1 or more; a form dropped at
                // (-50, -3) ends up at (1, 1).
                if (this.Left < 1)
                    this.Left = 1;
                if (this.Top < 1)
                    this.Top = 1;
            }
        }

        private void pictureMix_Click(object sender, EventArgs e)
        {
            // Only hides the form; the tray icon stays, and its double-click or the open menu item
            // shows the form again.
            this.Hide();
        }

        private void pictureClose_Click(object sender, EventArgs e)
        {
            // Removes the tray icon first, then exits and aborts the Remind view's DingShiThread,
            // read through Remind_UI.
            notify.Dispose();
            Application.Exit();
            Remind_UI.DingShiThread.Abort();
        }


        private void notify_DoubleClick(object sender, EventArgs e)
        {
            int width = Screen.PrimaryScreen.Bounds.Width;
            int height = Screen.PrimaryScreen.Bounds.Height;
            // Centres the form using the fixed 592 x 298 client size; a 1920 x 1080 screen gives
            // (664, 391). TopMost then keeps the form above other windows.
            this.Location = new System.Drawing.Point((width - 592) / 2, (height - 298) / 2);
            this.Show();
            this.TopMost = true;
        }

        /// <summary>
        /// Index 0 shows Bing and 1 shows Remind; any other value changes nothing. Reading both
        /// properties creates both views, and plug-in controls in panelMain are not hidden here.
        /// </summary>
        public void Cho(int i)
        {
            switch (i)
            {
                case 0:
                    Bing_UI.Visible = true;
                    Remind_UI.Visible = false;
                    break;
                case 1:
                    Bing_UI.Visible = false;
                    Remind_UI.Visible = true;
                    break;
            }
            

        }
        private void myRemind_Click(object sender, EventArgs e)
        {
            Cho(1);

        }

        private void myBing_Click(object sender, EventArgs e)
        {
            Cho(0);
        }

        private void App_Main_Load(object sender, EventArgs e)
        {
            // Only presses on the form surface itself reach these handlers; presses on child
            // controls are not passed up to them.
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(thisMouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(thisMouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(thisMouseUp);
            this.labeltitle.Text = "健康工作专家 - 健康工作从这里开始";
            this.myBing.Text = "电脑疾病";
            this.myRemind.Text = "桌面提醒";
             // Hooks MyButton's custom click event, which the button raises for clicks on either
             // its label or its background picture.
             this.myRemind.click+=new ClickEventHandler(myRemind_Click);
             this.myBing.click += new ClickEventHandler(myBing_Click);

            // Remind is the first view shown; the tray icon is turned off around that call and
            // back on after it.
            notify.Visible = false;
            this.Cho(1);
            notify.Visible = true;
            // LoadControl has to run before LoadUpdate so that version already holds the local
            // value when the first tick compares it.
            LoadControl();
            LoadUpdate();
        }

        private void 更新ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Restarts the three-second check; LoadUpdate disposes any earlier timer, so only one
            // timer ticks at a time.
            LoadUpdate();
        }

        private void 显示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int width = Screen.PrimaryScreen.Bounds.Width;
            int height = Screen.PrimaryScreen.Bounds.Height;
            this.Location = new System.Drawing.Point((width - 592) / 2, (height - 298) / 2);
            this.Show();
            this.TopMost = true;
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            notify.Dispose();
            Application.Exit();
            Remind_UI.DingShiThread.Abort();
        }

        private void pictureAsk_Click(object sender, EventArgs e)
        {
            // Opens the help page through the shell's default handler for the address.
            System.Diagnostics.Process.Start("http://www.healthwork.example");
        }

        /// <summary>
        /// One slot per item element in Config.xml, at the item's own index; a slot stays null when
        /// the item's file is missing or its type could not be created.
        /// </summary>
        IControl.IControl[] controls;
        public void LoadControl()
        {
            // Without Config.xml the user is told that extensions are unavailable, and nothing is
            // loaded; version keeps its previous value.
            if (!File.Exists(Application.StartupPath + "\\Config.xml"))
            {
                MessageBox.Show("配置文件不存在,扩展功能将不能使用.请更新应用程序.", "操作提示");
                return;
            }
            XmlDocument xd = new XmlDocument();
            xd.Load(Application.StartupPath + "\\Config.xml");
            XmlNodeList xnl = xd.GetElementsByTagName("version");
            version = xnl.Item(0).InnerText;
            XmlNodeList xnl1 = xd.GetElementsByTagName("item");
            controls = new IControl.IControl[xnl1.Count];
            panelleft.Controls.Clear();
            for (int i = 0; i < xnl1.Count; i++)
            {
                XmlNode xn = xnl1.Item(i);
                // The first child node of an item is the plug-in's namespace and the second is the
                // path of its assembly file; an item whose path does not exist is skipped.
                if (!File.Exists(xn.ChildNodes[1].InnerText)) continue;
                // The assembly is loaded from an in-memory byte array, so the load does not keep
                // the file on disk open.
                byte[] bt = File.ReadAllBytes(xn.ChildNodes[1].InnerText);
                // Creates the type named by the first child followed by ".MyControl";
                // CreateInstance gives null when that type isn't found, and the check below skips
                // it.
                IControl.IControl control = (IControl.IControl)Assembly.Load(bt).CreateInstance(xn.ChildNodes[0].InnerText + ".MyControl");
                controls[i] = control;
                if (control != null)
                {
                    MyButton mb = new MyButton();
                    mb.Text = xn.ChildNodes[0].InnerText;
                    // Buttons are stacked 26 pixels apart by item index, so a skipped item leaves
                    // a gap; the index stored in Name is how MyButtonClick finds the matching
                    // control.
                    mb.Top = i * 26;
                    mb.Name = i+"";
                    mb.TabIndex = i + 1;
                    panelleft.Controls.Add(mb);
                    mb.click += new ClickEventHandler(MyButtonClick);
                    // The plug-in control shares panelMain with Bing and Remind; MyButtonClick
                    // decides which of them is visible.
                    this.panelMain.Controls.Add((Control)control);
                }
            }
        }

        public void MyButtonClick(object sender, EventArgs e)
        {
            // Parses the button's Name back into the index set by LoadControl, so button "2" maps
            // to controls[2]. Every other control in panelMain, including Bing and Remind, is then
            // hidden.
            Control cl = (Control)controls[int.Parse(((MyButton)sender).Name)];
            cl.Visible = true;
            foreach (Control c in panelMain.Controls)
            {
                if (cl != c) c.Visible = false;
            }
             
        }
     
        /// <summary>
        /// A Windows Forms timer, so HasUpdate runs on the UI thread and can show message boxes and
        /// forms directly.
        /// </summary>
        Timer timer;

        public void LoadUpdate()
        {
            // Disposing the old timer before making a new one stops repeated update requests from
            // stacking tick handlers.
            if (timer != null) timer.Dispose();
            timer = new Timer();
            timer.Interval = 3000;
            timer.Tick += new EventHandler(HasUpdate);
            timer.Start();
        }
        /// <summary>
        /// Reads updatehost from Config.xml, downloads updatehost + "update.xml" and compares
        /// Product/Version with version. Any difference, higher or lower, counts as an update:
        /// local "1.0" against server "1.1" prompts the user, while equal strings do nothing.
        /// </summary>
        public void HasUpdate(Object sender, EventArgs e)
        {
            WebClient wc = new WebClient();
            XmlDocument xml = new XmlDocument();
            // With no resolver, loading never fetches external entities or DTDs referenced by the
            // documents.
            xml.XmlResolver = null;
            try
            {
                 xml.Load(Application.StartupPath + "//Config.xml");
           XmlNodeList xnl = xml.GetElementsByTagName("updatehost");
                string updatehost = xnl.Item(0).InnerText;
                  // updatehost is joined directly to "update.xml", so its value in Config.xml must
                  // end with a slash.
                  using (Stream stream = wc.OpenRead(updatehost+"update.xml")) xml.Load(stream);                        
                    XmlNode xn = xml.SelectSingleNode("Product/Version");
                    if (xn != null)  //根节点存在
                    {
                        string version_web = xn.InnerText.Trim();
                        if (version_web != version)     //与本地版本比较
                        {
                            // Stopped before the modal prompt so that further ticks cannot open
                            // more prompts while it is on screen.
                            timer.Stop();
                            if (MessageBox.Show("HWork检测到有新版本;\r\n" + xml.SelectSingleNode("Product/Description").InnerText.Trim() + "\r\n确定要升级吗?."
                                , "升级提醒", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // Update receives the manifest address and this form, and it is
                                // shown without blocking.
                                Update update = new Update(updatehost + "update.xml", this);

                                update.Show();

                            }
                        }
                    }
            }
            catch { }
            finally
            {
                // The timer is stopped on every path, so each LoadUpdate call leads to a single
                // check; the WebClient is disposed here too.
                timer.Stop();
                wc.Dispose();
            }
        }
        
    }
}
