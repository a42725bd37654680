/*
 * Desktop reminder control that lists reminders stored through tb_Remind and lets the user add,
 * edit and delete them. A background thread polls every five seconds, closes expired reminders and
 * pops up the ones due in the current minute. Times are stored, listed and compared as TimeFormat
 * strings, so matching works only to the minute. The poller never touches controls directly: it
 * marshals to the UI thread with BeginInvoke, which is why it waits for the window handle. Add and
 * Update return false when the chosen time is already taken.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace HWork
{
    /// <summary>
    /// 桌面提醒
    /// </summary>
    public class Remind : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 定时线程: 关闭过期的提醒, 到点的提醒弹出一次后关闭.
        /// </summary>
        public Thread DingShiThread;

        /// <summary>
        /// Stored times, list parsing and the minute match in DingShi all depend on this format. If
        /// it changes, ParseExact fails on rows already stored in the old form.
        /// </summary>
        private const string TimeFormat = "yyyy-MM-dd HH:mm";

        public Remind()
        {
            InitializeComponent();
            // The thread is marked as a background thread so it does not keep the process alive.
            // It starts in the constructor, before the handle exists, and relies on the
            // IsHandleCreated check to hold off.
            DingShiThread = new Thread(new ThreadStart(DingShi));
            DingShiThread.IsBackground = true;
            DingShiThread.Start();
        }

        private void Remind_Load(object sender, EventArgs e)
        {
            BindList();
        }

        /// <summary>
        /// 提醒列表, 时间新的在前
        /// </summary>
        private void BindList()
        {
            listRemind.Items.Clear();
            // "1=1" is a where clause that matches every row. The display order is whatever
            // GetList returns.
            DataTable dt = new tb_Remind().GetList("1=1");
            foreach (DataRow row in dt.Rows)
            {
                ListViewItem item = new ListViewItem(row["stime"].ToString());
                item.SubItems.Add(row["str"].ToString());
                // An isclose of "1" shows as closed; any other value shows as not yet reminded.
                item.SubItems.Add(row["isclose"].ToString() == "1" ? "已关闭" : "未提醒");
                // The Tag keeps remindid as a string, which the update and delete handlers parse
                // back with int.Parse.
                item.Tag = row["remindid"].ToString();
                listRemind.Items.Add(item);
            }
        }

        private void listRemind_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listRemind.SelectedItems.Count == 0) return;
            ListViewItem item = listRemind.SelectedItems[0];
            txtStr.Text = item.SubItems[1].Text;
            // ParseExact throws if the row text is not exactly in TimeFormat, e.g. "2030-01-01
            // 09:00" parses but "2030/1/1 9:00" does not.
            dateTime.Value = DateTime.ParseExact(item.Text, TimeFormat, CultureInfo.InvariantCulture);
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if (txtStr.Text.Trim() == "")
            {
                MessageBox.Show("提醒内容不能空.", "操作提示");
                return;
            }
            // The new row gets id 0 and isclose 0. Add returns false when another reminder already
            // has this time string.
            tb_Remind remind = new tb_Remind(0, 0, txtStr.Text.Trim(), dateTime.Value.ToString(TimeFormat), 0);
            if (!remind.Add())
            {
                MessageBox.Show("该时间已有提醒,请换一个时间.", "操作提示");
                return;
            }
            BindList();
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            if (listRemind.SelectedItems.Count == 0)
            {
                MessageBox.Show("请先选择一条提醒.", "操作提示");
                return;
            }
            if (txtStr.Text.Trim() == "")
            {
                MessageBox.Show("提醒内容不能空.", "操作提示");
                return;
            }
            tb_Remind remind = new tb_Remind();
            remind.GetModel(int.Parse(listRemind.SelectedItems[0].Tag.ToString()));
            remind.str = txtStr.Text.Trim();
            remind.stime = dateTime.Value.ToString(TimeFormat);
            // An edited reminder is reopened, so it pops up again at its new time even if it had
            // already fired.
            remind.isclose = 0;
            if (!remind.Update())
            {
                MessageBox.Show("该时间已有提醒,请换一个时间.", "操作提示");
                return;
            }
            BindList();
        }

        private void buttonDel_Click(object sender, EventArgs e)
        {
            if (listRemind.SelectedItems.Count == 0)
            {
                MessageBox.Show("请先选择一条提醒.", "操作提示");
                return;
            }
            // The result of Del is not checked; the list is rebuilt either way.
            new tb_Remind().Del(int.Parse(listRemind.SelectedItems[0].Tag.ToString()));
            BindList();
        }

        /// <summary>
        /// 定时
        /// </summary>
        private void DingShi()
        {
            while (true)
            {
                // Matching is to the minute, so a five-second poll gets about twelve chances to
                // catch each due reminder.
                Thread.Sleep(5000);
                // BeginInvoke below needs a window handle, so polling does nothing until the
                // control has been created on screen.
                if (!IsHandleCreated) continue;
                tb_Remind remind = new tb_Remind();
                // First closes reminders whose time has already passed, so missed ones never pop
                // up later.
                remind.OldUpdate();
                string now = DateTime.Now.ToString(TimeFormat);
                foreach (DataRow row in remind.GetList("isclose=0").Rows)
                {
                    // This is exact string equality: a reminder at "09:00" fires only while the
                    // clock reads 09:00.
                    if (row["stime"].ToString() != now) continue;
                    remind.GetModel(int.Parse(row["remindid"].ToString()));
                    // The reminder is marked closed before the popup, so later polls in the same
                    // minute skip it.
                    remind.isclose = 1;
                    remind.Update();
                    // BeginInvoke queues the call and returns, so a modal box never blocks this
                    // loop. remind.str is read now and passed along, because remind is reloaded on
                    // the next match.
                    this.BeginInvoke(new Action<string>(ShowRemind), remind.str);
                }
            }
        }

        private void ShowRemind(string str)
        {
            // The list is refreshed first, so the row already shows as closed while the box is
            // open.
            BindList();
            MessageBox.Show(str, "桌面提醒", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private ListView listRemind;
        private ColumnHeader columnTime;
        private ColumnHeader columnStr;
        private ColumnHeader columnClose;
        private Label label1;
        private TextBox txtStr;
        private Label label2;
        private DateTimePicker dateTime;
        private Button buttonAdd;
        private Button buttonUpdate;
        private Button buttonDel;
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

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.listRemind = new System.Windows.Forms.ListView();
            this.columnTime = new System.Windows.Forms.ColumnHeader();
            this.columnStr = new System.Windows.Forms.ColumnHeader();
            this.columnClose = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.txtStr = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTime = new System.Windows.Forms.DateTimePicker();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.buttonDel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listRemind
            // 
            this.listRemind.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnTime,
            this.columnStr,
            this.columnClose});
            this.listRemind.FullRowSelect = true;
            this.listRemind.HideSelection = false;
            this.listRemind.Location = new System.Drawing.Point(10, 10);
            this.listRemind.MultiSelect = false;
            this.listRemind.Name = "listRemind";
            this.listRemind.Size = new System.Drawing.Size(470, 170);
            this.listRemind.TabIndex = 0;
            this.listRemind.UseCompatibleStateImageBehavior = false;
            this.listRemind.View = System.Windows.Forms.View.Details;
            this.listRemind.SelectedIndexChanged += new System.EventHandler(this.listRemind_SelectedIndexChanged);
            // 
            // columnTime
            // 
            this.columnTime.Text = "提醒时间";
            this.columnTime.Width = 120;
            // 
            // columnStr
            // 
            this.columnStr.Text = "提醒内容";
            this.columnStr.Width = 270;
            // 
            // columnClose
            // 
            this.columnClose.Text = "状态";
            this.columnClose.Width = 60;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 193);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "提醒内容";
            // 
            // txtStr
            // 
            this.txtStr.Location = new System.Drawing.Point(70, 190);
            this.txtStr.Name = "txtStr";
            this.txtStr.Size = new System.Drawing.Size(410, 21);
            this.txtStr.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 224);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "提醒时间";
            // 
            // dateTime
            // 
            this.dateTime.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTime.Location = new System.Drawing.Point(70, 220);
            this.dateTime.Name = "dateTime";
            this.dateTime.ShowUpDown = true;
            this.dateTime.Size = new System.Drawing.Size(150, 21);
            this.dateTime.TabIndex = 4;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(245, 219);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 5;
            this.buttonAdd.Text = "添加";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Location = new System.Drawing.Point(325, 219);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(75, 23);
            this.buttonUpdate.TabIndex = 6;
            this.buttonUpdate.Text = "修改";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // buttonDel
            // 
            this.buttonDel.Location = new System.Drawing.Point(405, 219);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new System.Drawing.Size(75, 23);
            this.buttonDel.TabIndex = 7;
            this.buttonDel.Text = "删除";
            this.buttonDel.UseVisualStyleBackColor = true;
            this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
            // 
            // Remind
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.buttonDel);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.dateTime);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtStr);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listRemind);
            this.Name = "Remind";
            this.Size = new System.Drawing.Size(490, 275);
            this.Load += new System.EventHandler(this.Remind_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
