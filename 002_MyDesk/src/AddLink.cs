/*
 * Dialog that either creates a shortcut or edits an existing one, depending on which constructor
 * argument is set. On load it fills the category combo from tb_sort and preselects the category of
 * the desk or of the link. On OK it validates name and path, writes through tb_applink, and hands
 * the result back by changing the caller's own objects: a new MyAppLink goes into desk.app, or the
 * passed link is updated in place. Cancel closes without touching either.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace MyDesk
{
    /// <summary>
    /// 添加快捷方式 / 快捷方式属性
    /// </summary>
    public partial class AddLink : Form
    {
        private System.ComponentModel.IContainer components = null;

        private APP_Desk desk;
        private MyAppLink link;
        /// <summary>
        /// Rows of sorts line up with combo items by index. buttonOK maps SelectedIndex back to a
        /// sortid through this table.
        /// </summary>
        private DataTable sorts;
        /// <summary>
        /// The ErrorProvider marks the empty field with an icon and its message. It is cleared at
        /// the start of each OK.
        /// </summary>
        private ErrorProvider err = new ErrorProvider();

        /// <summary>
        /// desk 不为空时添加快捷方式,新链接交回 desk.app;link 不为空时修改该快捷方式.
        /// </summary>
        public AddLink(APP_Desk desk, MyAppLink link)
        {
            InitializeComponent();
            this.desk = desk;
            this.link = link;
        }

        private void AddLink_Load(object sender, EventArgs e)
        {
            // When both arguments are given, desk wins. At least one must be non-null, since
            // link.SortId is read otherwise.
            int sortid = desk != null ? desk.Sortid : link.SortId;
            if (link != null)
            {
                this.Text = "快捷方式属性";
                txtName.Text = link.AppName;
                txtPath.Text = link.FilePath;
            }
            sorts = tb_sort.GetList();
            for (int i = 0; i < sorts.Rows.Count; i++)
            {
                comboSort.Items.Add(sorts.Rows[i]["sortname"].ToString());
                // Ids are compared as strings. If no row matches, SelectedIndex stays at -1.
                if (sorts.Rows[i]["sortid"].ToString() == sortid.ToString())
                    comboSort.SelectedIndex = i;
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtPath.Text = openFileDialog1.FileName;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            err.Clear();
            if (txtName.Text.Trim() == "")
            {
                err.SetError(txtName, "不能空");
                return;
            }
            if (txtPath.Text.Trim() == "")
            {
                err.SetError(txtPath, "不能空");
                return;
            }
            // OK requires a selected category, because the combo's index doubles as the row index
            // into sorts.
            int sortid = int.Parse(sorts.Rows[comboSort.SelectedIndex]["sortid"].ToString());
            if (link == null)
            {
                tb_applinkinfo infor = new tb_applinkinfo();
                infor.sortid = sortid;
                infor.appname = txtName.Text.Trim();
                infor.filepath = txtPath.Text.Trim();
                tb_applink.Add(infor);

                MyAppLink app = new MyAppLink();
                // The new row's id is read back as the table's largest id, so this relies on Add
                // giving the inserted row the highest id.
                app.Id = tb_applink.GetMaxId();
                app.SortId = sortid;
                app.AppName = infor.appname;
                app.FilePath = infor.filepath;
                // The caller picks up the new shortcut from desk.app after the dialog closes.
                desk.app = app;
            }
            else
            {
                // The stored record is reloaded first, so fields this dialog does not edit keep
                // their values on Update.
                tb_applinkinfo infor = tb_applink.GetModel(link.Id);
                infor.sortid = sortid;
                infor.appname = txtName.Text.Trim();
                infor.filepath = txtPath.Text.Trim();
                tb_applink.Update(infor);

                // The caller's MyAppLink is updated in place, so it matches the database without a
                // reload.
                link.SortId = sortid;
                link.AppName = infor.appname;
                link.FilePath = infor.filepath;
            }
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows 窗体设计器生成的代码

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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.comboSort = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "名    称";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "目标地址";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "所属分类";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(71, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(200, 21);
            this.txtName.TabIndex = 1;
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(71, 42);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(168, 21);
            this.txtPath.TabIndex = 3;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(245, 41);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(26, 23);
            this.buttonBrowse.TabIndex = 4;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // comboSort
            // 
            this.comboSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSort.FormattingEnabled = true;
            this.comboSort.Location = new System.Drawing.Point(71, 72);
            this.comboSort.Name = "comboSort";
            this.comboSort.Size = new System.Drawing.Size(200, 20);
            this.comboSort.TabIndex = 6;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(115, 108);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(196, 108);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // AddLink
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 143);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboSort);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddLink";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "添加快捷方式";
            this.Load += new System.EventHandler(this.AddLink_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.ComboBox comboSort;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
