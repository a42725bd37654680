/*
 * A 30-pixel-wide vertical bar of clickable icons that launch a fixed list of system programs. The
 * constructor reads the boot directory from the registry. The Load handler builds one picture box
 * per entry whose icon can be found. Clicking a picture starts its program with the arguments
 * stored in its Tag.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;
using System.IO;

using MyDesk;

namespace QuickStartHotKey
{
    public class QuickStart :  UserControl
    {
        private string rootpath;//当前系统盘符
        private System.Windows.Forms.Panel panelMenu;
        private System.ComponentModel.IContainer components = null;
      
        public QuickStart()
        {
            InitializeComponent();
            //得到应用程序根目录
            RegistryKey FRegistry = Registry.LocalMachine;
            // OpenSubKey returns null for a missing key, and the next call on it would then throw,
            // as would ToString on a missing BootDir value.
            RegistryKey rk = FRegistry.OpenSubKey("SOFTWARE");
            RegistryKey setup = rk.OpenSubKey(@"Microsoft\Windows\CurrentVersion\Setup");
            // The paths below are formed by appending directly to this value, so it has to end
            // with a directory separator for them to resolve.
            rootpath = setup.GetValue("BootDir").ToString();
        }

        private void QuickStart_Load(object sender, EventArgs e)
        {
            //定义工具栏对象
            string[] appList = { rootpath + "WINDOWS\\explorer.exe|,/root,{21EC2020-3AEA-1069-A2DD-08002B30309D},   \'%1\' ", 
                rootpath + "Program Files\\Internet Explorer\\iexplore.exe|", 
                rootpath + "WINDOWS\\NOTEPAD.EXE|", rootpath + "Program Files\\MSN Messenger\\msnmsgr.exe|",
                rootpath + "Program Files\\Windows Media Player\\wmplayer.exe|"};
            //构造0  我的电脑   1  Internet Explorer   2  记事本   3  MSN   4  媒体播放器
            for (int i = 0; i < appList.Length; i++)
            {
                //图片
                PictureBox pic = new PictureBox();
                // Each entry is "path|arguments". Only the part before '|' is used to look up the
                // icon, and an entry whose icon cannot be found gets no picture.
                Icon icon = GetIco.GetSmallIconByFileName(appList[i].Split('|')[0]);
                if (icon == null) continue;

                pic.Tag = appList[i];
                pic.Image = icon.ToBitmap();
                // Position comes from the list index, not from the number of pictures added, so a
                // skipped entry leaves a 30-pixel gap: the entry at index 2 sits at y=60 whether
                // or not entries 0 and 1 were shown.
                pic.Location = new Point(0, i * 30);
                pic.Width = 30;
                pic.Height = 30;
                pic.Cursor = Cursors.Hand;
                pic.SizeMode = PictureBoxSizeMode.CenterImage;
                pic.Click += new EventHandler(PicClick);
                pic.MouseEnter += new EventHandler(PicEnter);
                pic.MouseLeave += new EventHandler(PicLeaver);
                panelMenu.Controls.Add(pic);
             }
            
        }

        private void PicClick(object sender, EventArgs e)
        {
            string str = ((PictureBox)sender).Tag.ToString();
            string filepath = str.Split('|')[0];
            // Only an existing file is started; a missing one shows a message and nothing runs.
            if (!File.Exists(filepath))
            {
                MessageBox.Show("目标地址不存在.请检查地址", "操作提示", MessageBoxButtons.OK);
                return;
            }
            // Index 1 of the split is the text after '|', which is empty when nothing follows it,
            // as in most entries of the list.
            System.Diagnostics.Process.Start(filepath, str.Split('|')[1]);
        }

        private void PicEnter(object sender, EventArgs e)
        {
            ((PictureBox)sender).BackColor = Color.WhiteSmoke;
        }

        private void PicLeaver(object sender, EventArgs e)
        {
            ((PictureBox)sender).BackColor = Color.White;
        }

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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMenu = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panelMenu
            // 
            this.panelMenu.Location = new System.Drawing.Point(0, 0);
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(30, 340);
            this.panelMenu.TabIndex = 0;
            // 
            // QuickStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelMenu);
            this.Name = "QuickStart";
            this.Size = new System.Drawing.Size(30, 340);
            this.Load += new System.EventHandler(this.QuickStart_Load);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
