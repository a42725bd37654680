/*
 * Updater window that, on load, reads update.xml from the given URL and takes from it a version
 * and a queue of file names. It downloads those files one at a time with a single WebClient into
 * the application folder. Each completed download starts the next, so the queue and the async
 * completion event together form the loop. The first error stops the loop and shows its message.
 * Only after every file arrives does Finish write the new version into Config.xml and onto the
 * main form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace HWork
{
    /// <summary>
    /// 升级: 下载 update.xml 列出的文件到程序目录, 完成后写入新版本号
    /// </summary>
    public class Update : System.Windows.Forms.Form
    {
        private string url;
        private App_Main main;
        private string version;
        /// <summary>
        /// These are file names relative to the folder holding update.xml. They are dequeued one
        /// per download.
        /// </summary>
        private Queue<string> files = new Queue<string>();
        /// <summary>
        /// WebClient runs one async operation at a time, which is why files are fetched strictly in
        /// sequence.
        /// </summary>
        private WebClient wc = new WebClient();

        /// <param name="url">update.xml 的地址, 其中列出的文件相对于它所在的目录</param>
        public Update(string url, App_Main main)
        {
            InitializeComponent();
            this.url = url;
            this.main = main;
            wc.DownloadProgressChanged += new DownloadProgressChangedEventHandler(wc_DownloadProgressChanged);
            wc.DownloadFileCompleted += new AsyncCompletedEventHandler(wc_DownloadFileCompleted);
        }

        private void Update_Load(object sender, EventArgs e)
        {
            try
            {
                XmlDocument xml = new XmlDocument();
                // With no resolver, the document does not fetch external DTDs or entities it
                // references.
                xml.XmlResolver = null;
                using (Stream stream = wc.OpenRead(url))
                {
                    xml.Load(stream);
                }
                // If Product/Version is missing, SelectSingleNode returns null and the resulting
                // exception is reported by the catch below.
                version = xml.SelectSingleNode("Product/Version").InnerText.Trim();
                foreach (XmlNode xn in xml.SelectNodes("Product/File"))
                {
                    files.Enqueue(xn.InnerText.Trim());
                }
            }
            catch (Exception ex)
            {
                labelState.Text = "升级失败:" + ex.Message;
                // On any load failure the form stays open with the message. No download starts and
                // the version is unchanged.
                return;
            }
            DownloadNext();
        }

        private void DownloadNext()
        {
            if (files.Count == 0)
            {
                Finish();
                return;
            }
            string file = files.Dequeue();
            labelState.Text = "正在下载 " + file;
            progressBar.Value = 0;
            wc.DownloadFileAsync(new Uri(new Uri(url), file), Path.Combine(Application.StartupPath, file));
        }

        private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
        }

        private void wc_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // An error does not call DownloadNext, so the remaining files and Finish are skipped.
            // Files already downloaded stay in place.
            if (e.Error != null)
            {
                labelState.Text = "升级失败:" + e.Error.Message;
                return;
            }
            DownloadNext();
        }

        /// <summary>
        /// 写入新版本号
        /// </summary>
        private void Finish()
        {
            XmlDocument xd = new XmlDocument();
            // Config.xml must exist in the startup folder. Only the first element named version is
            // changed.
            xd.Load(Application.StartupPath + "\\Config.xml");
            xd.GetElementsByTagName("version").Item(0).InnerText = version;
            xd.Save(Application.StartupPath + "\\Config.xml");
            // Updating main.version lets later update checks compare against the newly installed
            // version.
            main.version = version;
            progressBar.Value = 100;
            labelState.Text = "升级完成,重新启动HWork后生效.";
        }

        private Label labelState;
        private ProgressBar progressBar;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.labelState = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // labelState
            // 
            this.labelState.AutoSize = true;
            this.labelState.Location = new System.Drawing.Point(12, 15);
            this.labelState.Name = "labelState";
            this.labelState.Size = new System.Drawing.Size(77, 12);
            this.labelState.TabIndex = 0;
            this.labelState.Text = "正在检查更新";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 40);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(360, 20);
            this.progressBar.TabIndex = 1;
            // 
            // Update
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 76);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelState);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Update";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "HWork升级";
            this.Load += new System.EventHandler(this.Update_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
