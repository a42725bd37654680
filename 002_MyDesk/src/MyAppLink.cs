/*
 * A 70x70 desktop tile for one stored link: an icon above a name, which opens its target on
 * double-click or from a context menu that can also edit or delete the link. FilePath must be set
 * before the Load event, because the handler reads it to pick the icon and then wires the icon's
 * mouse events. Editing compares SortId before and after the dialog. Deleting removes the
 * tb_applink row by Id. In both cases the tile is hidden, not removed from its parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using System.IO;

namespace MyDesk
{
    /// <summary>
    /// 自定义控件 AppLink
    /// </summary>
    /// 
    public class MyAppLink : UserControl
    {
        private int _id;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        private int _sortid;

        public int SortId
        {
            set { _sortid = value; }
            get { return _sortid; }
        }

        /// <summary>
        /// The name is kept in the text box itself, with no backing field, so reading it returns
        /// whatever the box currently shows.
        /// </summary>
        public string AppName
        {
            set { lAppName.Text = value; }
            get { return lAppName.Text; }
        }

        private string _FilePath;

        public string FilePath
        {
            set { _FilePath = value; }
            get { return _FilePath; }
        }

        private string _IcoPath;

        public string IcoPath
        {
            set { _IcoPath = value; }
            get { return _IcoPath; }
        }

        private Label lsortid = new Label();

        /// <summary>
        /// Holds SortId as it was when the properties dialog opened, so a change made while the
        /// dialog was open can be detected afterwards.
        /// </summary>
        public int OldSortid;

        public MyAppLink()
        {
            InitializeComponent();
        }

        private void MyApp_Load(object sender, EventArgs e)
        {
            // When no icon can be obtained for FilePath, a shell icon is used instead: one index
            // for an existing directory, another for anything else, including a missing path.
            Icon icon = GetIco.GetIconByFileName(FilePath);
            if (icon != null) pictureIco.Image = icon.ToBitmap();
            else
            {
                if (Directory.Exists(FilePath)) pictureIco.Image = GetIco.GetShell32Ico(4, true).ToBitmap();
                else pictureIco.Image = GetIco.GetShell32Ico(1, true).ToBitmap();
            }
            // The icon is a child control that receives its own mouse events, so hover is wired to
            // it as well as to the tile, and double-click is wired only to it.
            pictureIco.DoubleClick += new System.EventHandler(Ico_DoubleClick);
            pictureIco.MouseEnter += new EventHandler(MyAppLink_MouseEnter);
            pictureIco.MouseLeave += new EventHandler(MyAppLink_MouseLeave);
            lAppName.Text = AppName;
            this.ContextMenuStrip = contextMenu;
            pictureIco.ContextMenuStrip = contextMenu;
            log.FilePath = Application.StartupPath + "\\log.txt";
        }

        private void Ico_DoubleClick(object sender, EventArgs e)
        {
            bool IsExistFile = true;
            bool IsExistFold = true;


            // FilePath may name a file or a folder. It is started only if either exists, and
            // Process.Start hands it to the shell, so folders and documents open as well as
            // programs.
            if (!File.Exists(FilePath))
            {
                IsExistFile = false;
            }

            if (!Directory.Exists(FilePath))
            {
                IsExistFold = false;
            }

            if (!IsExistFile && !IsExistFold)
            {
                MessageBox.Show("目标地址不存在.请检查目标地址", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                System.Diagnostics.Process.Start(FilePath);
            }
        }


        #region 菜单

        #region 字段部分
        public System.Windows.Forms.PictureBox pictureIco;
        /// <summary>
        /// A disabled, borderless, multiline text box used as a label, so the name wraps under the
        /// icon and cannot be edited on the tile.
        /// </summary>
        private System.Windows.Forms.TextBox lAppName;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region 创建上下文菜单
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem 属性ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打开ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 属性ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;

        #endregion

        #endregion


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
            this.components = new System.ComponentModel.Container();
            this.pictureIco = new System.Windows.Forms.PictureBox();
            this.lAppName = new System.Windows.Forms.TextBox();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.打开ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.属性ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.属性ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureIco)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureIco
            // 
            this.pictureIco.Location = new System.Drawing.Point(16, 3);
            this.pictureIco.Name = "pictureIco";
            this.pictureIco.Size = new System.Drawing.Size(32, 32);
            this.pictureIco.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureIco.TabIndex = 1;
            this.pictureIco.TabStop = false;
            // 
            // lAppName
            // 
            this.lAppName.BackColor = System.Drawing.Color.White;
            this.lAppName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lAppName.Enabled = false;
            this.lAppName.Location = new System.Drawing.Point(0, 42);
            this.lAppName.Multiline = true;
            this.lAppName.Name = "lAppName";
            this.lAppName.Size = new System.Drawing.Size(70, 25);
            this.lAppName.TabIndex = 3;
            this.lAppName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.打开ToolStripMenuItem,
            this.toolStripSeparator1,
            this.属性ToolStripMenuItem1,
            this.toolStripSeparator2,
            this.删除ToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(99, 82);
            // 
            // 打开ToolStripMenuItem
            // 
            this.打开ToolStripMenuItem.Name = "打开ToolStripMenuItem";
            this.打开ToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.打开ToolStripMenuItem.Text = "打开";
            this.打开ToolStripMenuItem.Click += new System.EventHandler(this.打开ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(95, 6);
            // 
            // 属性ToolStripMenuItem1
            // 
            this.属性ToolStripMenuItem1.Name = "属性ToolStripMenuItem1";
            this.属性ToolStripMenuItem1.Size = new System.Drawing.Size(98, 22);
            this.属性ToolStripMenuItem1.Text = "属性";
            this.属性ToolStripMenuItem1.Click += new System.EventHandler(this.属性ToolStripMenuItem1_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(95, 6);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // 属性ToolStripMenuItem
            // 
            this.属性ToolStripMenuItem.Name = "属性ToolStripMenuItem";
            this.属性ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.属性ToolStripMenuItem.Text = "属性";
            // 
            // MyAppLink
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pictureIco);
            this.Controls.Add(this.lAppName);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.Name = "MyAppLink";
            this.Size = new System.Drawing.Size(70, 70);
            this.Load += new System.EventHandler(this.MyApp_Load);
            this.MouseEnter += new System.EventHandler(this.MyAppLink_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.MyAppLink_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.pictureIco)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void 打开ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!File.Exists(FilePath) && !Directory.Exists(FilePath))
            {
                MessageBox.Show("目标地址不存在.请检查目标地址", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                System.Diagnostics.Process.Start(FilePath);
            }

        }

        private void 属性ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The dialog receives this tile and is shown modally. The code below runs only after
            // it closes, and it rebuilds the icon from whatever FilePath the tile then holds.
            AddLink al = new AddLink(null, this);
            OldSortid = SortId;
            al.ShowDialog();

            Icon icon = GetIco.GetIconByFileName(FilePath);
            if (icon != null) pictureIco.Image = icon.ToBitmap();
            else
            {
                if (Directory.Exists(FilePath)) pictureIco.Image = GetIco.GetShell32Ico(4, true).ToBitmap();
                else pictureIco.Image = GetIco.GetShell32Ico(1, true).ToBitmap();
            }
            lAppName.Text = AppName;

            // A changed SortId hides the tile; an unchanged one leaves it visible with the
            // refreshed icon.
            if (OldSortid != SortId)
            {
                this.Hide();
            }
        }

        private void 删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The database row is deleted first; the tile is only hidden and stays in its parent's
            // control collection.
            tb_applink.Delete(Id);
            this.Hide();
        }



        /// <summary>
        /// Built with the same log path that the Load handler assigns again.
        /// </summary>
        log log = new log(Application.StartupPath + "\\log.txt");

        private void MyAppLink_MouseEnter(object sender, EventArgs e)
        {
            this.BackColor = Color.WhiteSmoke;
            lAppName.BackColor = Color.WhiteSmoke;
        }

        /// <summary>
        /// Leaving restores White, not the Transparent back colour set at design time, so after the
        /// first hover the tile stays opaque white.
        /// </summary>
        private void MyAppLink_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = Color.White;
            lAppName.BackColor = Color.White;
        }
    }
}
