/*
 * A borderless desk window: categories are listed on the left, and the links of the chosen
 * category appear as draggable icons on the right. Both are backed by the stores tb_sort and
 * tb_applink. On load, MenuView builds one MyButton per category row, and LinkView fills panelMain
 * for the category from tb_sort.GetMimId. A left click on a category sets Sortid and rebuilds the
 * icons. A right click copies that category's id and name into the hidden labelsortid and
 * txtsortname, which the add, edit and delete items and linkAddSort then act on. Icon drags save
 * their clamped position to tb_applink on release, and the form is dragged by its top 30 pixels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using QuickStartHotKey;

namespace MyDesk
{
    public partial class APP_Desk : Form
    {
        private System.ComponentModel.IContainer components = null;

        private Label labeltitle;
        private PictureBox pictureLogo;
        private Panel panelMenu;
        private Panel panelMain;
        /// <summary>
        /// Hand-off slot for the AddLink dialog: AddMyLink nulls it, passes this form to AddLink
        /// and reads it back after the dialog closes.
        /// </summary>
        public MyAppLink app = new MyAppLink();
        private ErrorProvider err = new ErrorProvider();
        /// <summary>
        /// True from a left press in the title strip until the left release; thisMouseMove moves
        /// the form only while it is set.
        /// </summary>
        private bool isMouseDown = false;

        /// <summary>
        /// One drag flag shared by every icon's handlers, set in ICOMouseDown and cleared in
        /// ICOMouseUp.
        /// </summary>
        public bool ICOIsMouseDown = false;
        public APP_Desk()
        {
            InitializeComponent();
        }
        private void APP_Desk_FormClosing(object sender, FormClosingEventArgs e)
        {

        }
  
        /// <summary>
        /// Only presses in the top 30 pixels start a window drag. The offset is minus the press
        /// point minus the system frame border, so adding it to the screen cursor gives the form's
        /// top-left. Example: press at (100,10) with a 4×4 border gives (-104,-14), and a cursor at
        /// screen (600,300) puts the form at (496,286).
        /// </summary>
        private void thisMouseDown(object sender, MouseEventArgs e)
        {
                 
            if (e.Button == MouseButtons.Left)
            {
                if (e.Location.Y < 30)
                {
                    // 计算拖动窗口的鼠标偏移点
                    int oMousePointX = -e.X - SystemInformation.FrameBorderSize.Width;
                    int oMousePointY = -e.Y - SystemInformation.FrameBorderSize.Height;
                    mouseOffset = new Point(oMousePointX, oMousePointY);
    
                    // 设置鼠标按下标识
                    isMouseDown = true;
                }
            }
        }
        /// <summary>
        /// Uses the screen position from Control.MousePosition rather than e.Location, because e is
        /// relative to the form that is itself moving.
        /// </summary>
        private void thisMouseMove(object sender, MouseEventArgs e)
        {
            if (isMouseDown)
            {
                // 获取鼠标处的位置
                Point mousePos = Control.MousePosition;
                // 鼠标偏移修正
                mousePos.Offset(mouseOffset.X, mouseOffset.Y); 
                // 设置窗口的位置
                this.Location = mousePos;
            }
        }
        /// <summary>
        /// On release, a left edge below 1 snaps to 0 and a top below 1 snaps to -2, the same top
        /// that pictureUp_Click uses for the collapsed strip.
        /// </summary>
        private void thisMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isMouseDown = false;
                if (this.Left < 1)
                    this.Left = 0;
                if (this.Top < 1)
                    this.Top = -2;
               
            }
        }
        /// <summary>
        /// Negative grab offset set in thisMouseDown and added to the screen cursor in
        /// thisMouseMove.
        /// </summary>
        private Point mouseOffset;


        /// <summary>
        /// Mouse handlers are attached here rather than in the designer. Sortid is set before
        /// LinkView, so AddMyLink and the delete check agree with what panelMain shows. No category
        /// button is coloured red until MenuClick runs.
        /// </summary>
        private void APP_Desk_Load(object sender, EventArgs e)
        {
            BitmapRegion.CreateControlRegion(this, MyDesk.Properties.Resources.MyDesk_bg);
            this.MouseDown += new MouseEventHandler(thisMouseDown);
            this.MouseMove += new MouseEventHandler(thisMouseMove);
            this.MouseUp += new MouseEventHandler(thisMouseUp);
            labeltitle.Text = "健康工作从这里开始  -  MyDesk个性桌面.方便你、我、他";
            
            MenuView();
           

            Sortid = tb_sort.GetMimId();
            LinkView(Sortid);

         

        }

        private PictureBox pictureClose;
        private PictureBox pictureDown;
        private PictureBox pictureUp;
        /// <summary>
        /// Id of the category whose links panelMain shows. AddMyLink only puts a new link on screen
        /// when its SortId matches, and the delete handler refuses this id.
        /// </summary>
        public  int Sortid;
  
        private ContextMenuStrip contextMenuMyButton;
        private ToolStripMenuItem 添加ToolStripMenuItem;
        private ToolStripMenuItem 修改ToolStripMenuItem;
        private LinkLabel linkAddSort;
        private TextBox txtsortname;
        private Label label1;
        private Panel panelAdd;

        private Label labelsortid;
        private ToolStripMenuItem 删除分类ToolStripMenuItem;
        private ToolTip toolTipWork;
        private ContextMenuStrip contextMenuDesk;
        private ToolStripMenuItem 添加快捷方式ToolStripMenuItem;
        QuickStart quickStart1;
        private ToolStripMenuItem 自动排列图标ToolStripMenuItem;

        /// <summary>
        /// 添加快捷方式
        /// </summary>
        protected void AddMyLink()
        {
            app = null;
            AddLink addlink = new AddLink(this, null);
            addlink.ShowDialog();

            // app is set to null before each dialog, so this check is needed when the dialog is
            // closed without adding anything. It assumes AddLink assigned a new link back into app.
            if (app != null)
            {
                if (app.SortId == this.Sortid)
                {
                    // Icon comes from the file path. When none is found, an existing directory
                    // gets shell32 icon 4 and anything else gets icon 1.
                    Icon ico = GetIco.GetIconByFileName(app.FilePath);
                    if (ico != null)
                        app.pictureIco.Image = ico.ToBitmap();
                    else
                    {
                        if (Directory.Exists(app.FilePath))
                        {
                            app.pictureIco.Image = GetIco.GetShell32Ico(4, true).ToBitmap();
                        }
                        else
                            app.pictureIco.Image = GetIco.GetShell32Ico(1, true).ToBitmap();
                    }
                    // Same three drag handlers LinkView attaches, so a newly added link can be
                    // dragged without reloading the category.
                    app.MouseDown += new MouseEventHandler(ICOMouseDown);
                    app.MouseMove += new MouseEventHandler(ICOMouseMove);
                    app.MouseUp += new MouseEventHandler(ICOMouseUp); 

                    // Single pass in control order. Each visible icon whose Left equals the new
                    // link's Left pushes the new link 70 to the right on that icon's row; past 590
                    // it wraps to column 0, 70 lower. Example: a new link at (0,0) meeting an icon
                    // at (0,0) moves to (70,0). The cast requires every control in panelMain to be
                    // a MyAppLink.
                    foreach (Control item in panelMain.Controls)
                    {
                        if (item.Visible == true)
                        {
                            if (app.Left == ((MyAppLink)item).Left)
                            {
                                app.Left += 70;
                                if (app.Left > 590)
                                {
                                    app.Top = ((MyAppLink)item).Top + 70;
                                    app.Left = 0;
                                }
                                else
                                    app.Top = ((MyAppLink)item).Top;

                            }
                        }

                    }
                    
                    // The position chosen above is stored before the control joins panelMain. app
                    // is then cleared, so the field no longer refers to a control the panel now
                    // holds.
                    tb_applinkinfo infor = tb_applink.GetModel(app.Id);
                    infor.x = app.Left;
                    infor.y = app.Top;
                    tb_applink.Update(infor);
                    panelMain.Controls.Add(app);
                    app = null;
                   
                }
            }
        }

        /// <summary>
        /// 鼠标按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ICOMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ICOIsMouseDown = true;
                // Offset is minus the press point inside the icon, so the icon keeps the same grab
                // point under the cursor while it moves.
                ICOmouseOffset = new Point(-e.X, -e.Y);
                ((MyAppLink)sender).Cursor = Cursors.SizeAll;
 
            }
        }


        private Point ICOmouseOffset;
        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ICOMouseMove(object sender, MouseEventArgs e)
        {

            if (ICOIsMouseDown)
            {
                Point mousePos = Control.MousePosition;
                // Turns the screen cursor into panelMain coordinates by subtracting the form's
                // Left and Top and the panel's origin (120,44) from the designer, then the grab
                // offset. Example: form at (200,100), grab at (10,5) and cursor at (500,300) give
                // (170,151).
                mousePos.Offset(ICOmouseOffset.X - this.Left -120, ICOmouseOffset.Y - this.Top - 44);
                ((MyAppLink)sender).Location = mousePos;
            }

        }
        /// <summary>
        /// 鼠标松开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ICOMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ICOIsMouseDown = false;
                ((MyAppLink)sender).Cursor = Cursors.Arrow;
                // Clamps the icon to 0..570-Width across and 0..340-Height down; 340 is
                // panelMain's height. Example: an icon 60 wide dropped at Left 530 is set to 510.
                if (((MyAppLink)sender).Left < 1)
                    ((MyAppLink)sender).Left = 0;
                if (((MyAppLink)sender).Top < 1)
                    ((MyAppLink)sender).Top = 0;
                if (((MyAppLink)sender).Left > 570 - ((MyAppLink)sender).Width)
                    ((MyAppLink)sender).Left = 570 - ((MyAppLink)sender).Width;
                if (((MyAppLink)sender).Top > 340 - ((MyAppLink)sender).Height)
                    ((MyAppLink)sender).Top = 340 - ((MyAppLink)sender).Height;
         
            
                // Saves on every left release, even when the icon did not move, by loading the
                // record by Id and writing back x and y.
                tb_applinkinfo infor = tb_applink.GetModel(((MyAppLink)sender).Id);
                infor.x = ((MyAppLink)sender).Left;
                infor.y = ((MyAppLink)sender).Top;
                tb_applink.Update(infor); 
                
            
            }
        }


        /// <summary>
        /// 双击添加链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panelMain_DoubleClick(object sender, EventArgs e)
        {
            AddMyLink();
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureClose_Click(object sender, EventArgs e)
        {
            Application.Exit();

        }
        /// <summary>
        /// 拉长
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureDown_Click(object sender, EventArgs e)
        {
            // Expands the window to height 400 after pictureUp_Click has collapsed it.
            this.Height = 400;

        }
        /// <summary>
        /// 最小化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureUp_Click(object sender, EventArgs e)
        {
            this.Top = -2;
            // Height 28 leaves only the title strip showing; top -2 matches the snap in
            // thisMouseUp.
            this.Height = 28;
        }
        /// <summary>
        /// 构造菜单
        /// </summary>
        protected void MenuView()
        {
            // One MyButton per row in table order, stacked 29 pixels apart. Each button's id comes
            // from sortid and its text from sortname, and int.Parse throws on a non-numeric id.
            // Every button shares contextMenuMyButton and the MenuClick and linkMouseDown
            // handlers.
            DataTable dt = tb_sort.GetList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                MyButton button = new MyButton();
                button.Id = int.Parse(dt.Rows[i]["sortid"].ToString());
                button.Text = dt.Rows[i]["sortname"].ToString();

                button.Location = new Point(0, 29 * i);
                button.ContextMenuStrip = contextMenuMyButton;
                button.click += new ClickEventHandler(MenuClick);
                button.MyMouseDown += new MouseDownEventHandler(linkMouseDown);
                panelMenu.Controls.Add(button);
            }
        }

        /// <summary>
        /// 菜单选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuClick(object sender, EventArgs e)
        {
             // Sortid is updated before LinkView so that later adds and the delete check match the
             // shown category. The clicked button is then coloured red and every other black; the
             // cast requires panelMenu to hold only MyButtons.
             int ID= ((MyButton)sender).Id;
             Sortid = ID;
            LinkView(ID);
            foreach (Control item in panelMenu.Controls)
            {
                if (((MyButton)item).Id == ID)
                {
                    ((MyButton)item).labeltxt.ForeColor = Color.Red;
                }
                else               
                    ((MyButton)item).labeltxt.ForeColor = Color.Black;

            }
        }

        /// <summary>
        /// 请求菜单右键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkMouseDown(object sender, MouseEventArgs e)
        {
            // Right press fills labelsortid and txtsortname before the context menu opens, so its
            // items act on this button. panelAdd is hidden so that an open add or edit box closes.
            if (e.Button == MouseButtons.Right)
            {
                panelAdd.Visible = false;
                labelsortid.Text = ((MyButton)sender).Id.ToString();
                txtsortname.Text = ((MyButton)sender).Text;

            }

        }

        /// <summary>
        /// 添加菜单分类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 添加ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            panelAdd.Visible = true;
            linkAddSort.Text = "确定添加";
            // "0" in labelsortid marks add mode for linkAddSort_LinkClicked.
            labelsortid.Text = "0";
            txtsortname.Text = "";
            err.Clear();
        }

        /// <summary>
        /// 修改菜单分类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 修改ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Edit mode keeps the id and name that linkMouseDown copied from the right-clicked
            // button.
            panelAdd.Visible = true;
            linkAddSort.Text = "确定保存";
            err.Clear();

        }

        /// <summary>
        ///删除分类 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 删除分类ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("删除将删除该分类所有快捷方式，确定删除吗?", "操作提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Ids are compared as strings. The category shown in panelMain cannot be deleted;
                // labelsortid is reset to "0" either way.
                if (labelsortid.Text == Sortid.ToString())
                {
                    MessageBox.Show("当前活动分类不能删.", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    labelsortid.Text = "0";
                }
                else
                {
                    // Removes the category, then its links (DeleteList is given the sort id), then
                    // its button.
                    tb_sort.Del(int.Parse(labelsortid.Text));
                    tb_applink.DeleteList(int.Parse(labelsortid.Text));
                    foreach (Control item in panelMenu.Controls)
                    {
                        if (((MyButton)item).Id == int.Parse(labelsortid.Text.Trim()))
                        {
                            panelMenu.Controls.Remove(item);

                        }
                    }
                    // Restacks the remaining buttons in 29-pixel steps so the removed row leaves
                    // no gap.
                    for (int i = 0; i < panelMenu.Controls.Count; i++)
                    {
                        panelMenu.Controls[i].Top = i * 29;
                    }
                    labelsortid.Text = "0";
                }
            }
        }
        /// <summary>
        /// 添加菜单分类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkAddSort_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            
            err.Dispose();
            err = new ErrorProvider();
            // Empty names are rejected. Otherwise the length is counted in Encoding.Default bytes,
            // not characters, so the limit of 8 depends on the system code page; "Office" is 6
            // bytes and passes. MaxLength 8 separately caps characters.
            if (txtsortname.Text.Trim() == "")
            {
                err.SetError(txtsortname, "不能空");
            }
            else
            {
                err.Clear();
                if (Encoding.Default.GetByteCount(txtsortname.Text.Trim()) > 8)
                {
                    err.SetError(txtsortname, "请输入四个文字或者八个英文字符");
                }
                else
                {
                    err.Clear();
                    if (labelsortid.Text == "0")
                    {
                        // New button's id comes from GetMaxId and its row from GetCount. With
                        // three rows after the insert it sits at y = 29 × 2 = 58, below the
                        // existing buttons.
                        tb_sort.Add(txtsortname.Text.Trim());
                        int ID = tb_sort.GetMaxId();
                        int count = tb_sort.GetCount();
                        MyButton button = new MyButton();
                        button.Id = ID;
                        button.Text = txtsortname.Text.Trim();
                        button.Location = new Point(0, 29 * (count-1));
                        button.ContextMenuStrip = contextMenuMyButton;
                        button.click += new ClickEventHandler(MenuClick);
                        button.MyMouseDown += new MouseDownEventHandler(linkMouseDown);

           
                        panelMenu.Controls.Add(button);
                    }
                    else
                    {
                        // Renames the category in the store, then every button with that id;
                        // panelAdd hides after either branch succeeds.
                        tb_sort.Update(int.Parse(labelsortid.Text.Trim()), txtsortname.Text.Trim());
                        foreach (Control item in panelMenu.Controls)
                        {

                            if (((MyButton)item).Id == int.Parse(labelsortid.Text.Trim()))
                            {
                                ((MyButton)item).Text = txtsortname.Text.Trim();
                            }
                        }
                        labelsortid.Text = "";
                    }
                    panelAdd.Visible = false;
                }

            }





        }
        /// <summary>
        /// 生成快捷方式
        /// </summary>
        /// <param name="sortid"></param>
        public void LinkView(int sortid)
        {

            // The panel is rebuilt from the store on every category switch, so any unsaved drag
            // positions are discarded and the old links are disposed.
            Control[] oldLinks = new Control[panelMain.Controls.Count];
            panelMain.Controls.CopyTo(oldLinks, 0);
            panelMain.Controls.Clear();
            foreach (Control item in oldLinks) item.Dispose();
            // Filter text is built from the int sortid. Each icon is placed at its stored x and y
            // with the same drag handlers AddMyLink uses.
            List<tb_applinkinfo> appinfo = tb_applink.GetList(" sortid=" + sortid + " ");
            foreach (tb_applinkinfo info in appinfo)
            {
                MyAppLink item = new MyAppLink();
                item.AppName = info.appname;
                 item.FilePath = info.filepath;
                item.Location = new Point(info.x, info.y);
                item.Id = info.id;
                item.SortId = info.sortid;
                item.MouseDown += new MouseEventHandler(ICOMouseDown);
                item.MouseMove += new MouseEventHandler(ICOMouseMove);
                item.MouseUp += new MouseEventHandler(ICOMouseUp);
                panelMain.Controls.Add(item);
                
            }
        }

        private void 添加快捷方式ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddMyLink();
        }

        private void 自动排列图标ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Places icons row by row in panelMain.Controls order, 9 per row at 70-pixel steps,
            // for up to 5 rows (45 icons). Control index j+(i-1)*9-1 means the 12th icon (i=2,
            // j=3) goes to (140,70). Once the index passes the count, it asks whether to save and
            // returns; icons stay moved on screen either way. With 45 or more icons the loops
            // finish without the save prompt.
            int count = panelMain.Controls.Count;
            
            for (int i = 1; i < 6; i++)
            {
                for (int j = 1; j < 10; j++)
                {
                    if (j + (i - 1) * 9 > count)
                    {
                        if (MessageBox.Show("自动排列完成,确定要保存吗?", "操作提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            foreach (Control item in panelMain.Controls)
                            {
                                tb_applinkinfo infor = tb_applink.GetModel(((MyAppLink)item).Id);
                                infor.x = ((MyAppLink)item).Left;
                                infor.y = ((MyAppLink)item).Top;
                                tb_applink.Update(infor);
                            }
                        }
                        return;
                    }
                    MyAppLink app = (MyAppLink)panelMain.Controls[j + (i - 1) * 9-1];
                    app.Left = (j - 1) * 70;
                    app.Top = (i - 1) * 70;
 
                }
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container (context menus and tooltip) before the
            // base form disposes its controls.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(APP_Desk));
            this.labeltitle = new System.Windows.Forms.Label();
            this.pictureLogo = new System.Windows.Forms.PictureBox();
            this.panelMenu = new System.Windows.Forms.Panel();
            this.panelMain = new System.Windows.Forms.Panel();
            this.contextMenuDesk = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加快捷方式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.自动排列图标ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureDown = new System.Windows.Forms.PictureBox();
            this.pictureUp = new System.Windows.Forms.PictureBox();
            this.pictureClose = new System.Windows.Forms.PictureBox();
            this.contextMenuMyButton = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除分类ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.txtsortname = new System.Windows.Forms.TextBox();
            this.linkAddSort = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelAdd = new System.Windows.Forms.Panel();
            this.labelsortid = new System.Windows.Forms.Label();
            this.toolTipWork = new System.Windows.Forms.ToolTip(this.components);
            this.quickStart1 = new QuickStartHotKey.QuickStart();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
            this.contextMenuDesk.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureClose)).BeginInit();
            this.contextMenuMyButton.SuspendLayout();
            this.panelAdd.SuspendLayout();
            this.SuspendLayout();
            // 
            // labeltitle
            // 
            this.labeltitle.AutoSize = true;
            this.labeltitle.BackColor = System.Drawing.Color.Transparent;
            this.labeltitle.Location = new System.Drawing.Point(98, 15);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new System.Drawing.Size(41, 12);
            this.labeltitle.TabIndex = 1;
            this.labeltitle.Text = "label1";
            // 
            // pictureLogo
            // 
            this.pictureLogo.Image = global::MyDesk.Properties.Resources.s_logo;
            this.pictureLogo.Location = new System.Drawing.Point(13, 9);
            this.pictureLogo.Name = "pictureLogo";
            this.pictureLogo.Size = new System.Drawing.Size(80, 20);
            this.pictureLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureLogo.TabIndex = 15;
            this.pictureLogo.TabStop = false;
            // 
            // panelMenu
            // 
            this.panelMenu.BackColor = System.Drawing.Color.White;
            this.panelMenu.Location = new System.Drawing.Point(13, 44);
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(93, 282);
            this.panelMenu.TabIndex = 16;
            // 
            // panelMain
            // 
            this.panelMain.BackColor = System.Drawing.Color.White;
            this.panelMain.ContextMenuStrip = this.contextMenuDesk;
            this.panelMain.Location = new System.Drawing.Point(120, 44);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(630, 340);
            this.panelMain.TabIndex = 17;
            this.toolTipWork.SetToolTip(this.panelMain, "1、双击MyDesk区域可进行\"添加快捷方式\"操作.\r\n2、右击快捷方式，可对其属性进行修改操作.\r\n3、点击快捷方式名称可对快捷方式进行随意拖动.\r\n4、右键My" +
        "Desk可对桌面图标进行自动排列.");
            this.panelMain.DoubleClick += new System.EventHandler(this.panelMain_DoubleClick);
            // 
            // contextMenuDesk
            // 
            this.contextMenuDesk.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加快捷方式ToolStripMenuItem,
            this.自动排列图标ToolStripMenuItem});
            this.contextMenuDesk.Name = "contextMenuDesk";
            this.contextMenuDesk.Size = new System.Drawing.Size(147, 48);
            // 
            // 添加快捷方式ToolStripMenuItem
            // 
            this.添加快捷方式ToolStripMenuItem.Name = "添加快捷方式ToolStripMenuItem";
            this.添加快捷方式ToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.添加快捷方式ToolStripMenuItem.Text = "添加快捷方式";
            this.添加快捷方式ToolStripMenuItem.Click += new System.EventHandler(this.添加快捷方式ToolStripMenuItem_Click);
            // 
            // 自动排列图标ToolStripMenuItem
            // 
            this.自动排列图标ToolStripMenuItem.Name = "自动排列图标ToolStripMenuItem";
            this.自动排列图标ToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.自动排列图标ToolStripMenuItem.Text = "自动排列图标";
            this.自动排列图标ToolStripMenuItem.Click += new System.EventHandler(this.自动排列图标ToolStripMenuItem_Click);
            // 
            // pictureDown
            // 
            this.pictureDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureDown.Image = global::MyDesk.Properties.Resources.down;
            this.pictureDown.Location = new System.Drawing.Point(716, 10);
            this.pictureDown.Name = "pictureDown";
            this.pictureDown.Size = new System.Drawing.Size(19, 17);
            this.pictureDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureDown.TabIndex = 18;
            this.pictureDown.TabStop = false;
            this.toolTipWork.SetToolTip(this.pictureDown, "正常窗口");
            this.pictureDown.Click += new System.EventHandler(this.pictureDown_Click);
            // 
            // pictureUp
            // 
            this.pictureUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureUp.Image = global::MyDesk.Properties.Resources.up;
            this.pictureUp.Location = new System.Drawing.Point(741, 10);
            this.pictureUp.Name = "pictureUp";
            this.pictureUp.Size = new System.Drawing.Size(19, 17);
            this.pictureUp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureUp.TabIndex = 19;
            this.pictureUp.TabStop = false;
            this.toolTipWork.SetToolTip(this.pictureUp, "最小化窗口");
            this.pictureUp.Click += new System.EventHandler(this.pictureUp_Click);
            // 
            // pictureClose
            // 
            this.pictureClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureClose.Image = global::MyDesk.Properties.Resources.x;
            this.pictureClose.Location = new System.Drawing.Point(766, 10);
            this.pictureClose.Name = "pictureClose";
            this.pictureClose.Size = new System.Drawing.Size(19, 17);
            this.pictureClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureClose.TabIndex = 0;
            this.pictureClose.TabStop = false;
            this.toolTipWork.SetToolTip(this.pictureClose, "关闭个性桌面");
            this.pictureClose.Click += new System.EventHandler(this.pictureClose_Click);
            // 
            // contextMenuMyButton
            // 
            this.contextMenuMyButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加ToolStripMenuItem,
            this.修改ToolStripMenuItem,
            this.删除分类ToolStripMenuItem});
            this.contextMenuMyButton.Name = "contextMenuMyButton";
            this.contextMenuMyButton.Size = new System.Drawing.Size(99, 70);
            // 
            // 添加ToolStripMenuItem
            // 
            this.添加ToolStripMenuItem.Name = "添加ToolStripMenuItem";
            this.添加ToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.添加ToolStripMenuItem.Text = "添加";
            this.添加ToolStripMenuItem.Click += new System.EventHandler(this.添加ToolStripMenuItem_Click);
            // 
            // 修改ToolStripMenuItem
            // 
            this.修改ToolStripMenuItem.Name = "修改ToolStripMenuItem";
            this.修改ToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.修改ToolStripMenuItem.Text = "修改";
            this.修改ToolStripMenuItem.Click += new System.EventHandler(this.修改ToolStripMenuItem_Click);
            // 
            // 删除分类ToolStripMenuItem
            // 
            this.删除分类ToolStripMenuItem.Name = "删除分类ToolStripMenuItem";
            this.删除分类ToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.删除分类ToolStripMenuItem.Text = "删除";
            this.删除分类ToolStripMenuItem.Click += new System.EventHandler(this.删除分类ToolStripMenuItem_Click);
            // 
            // txtsortname
            // 
            this.txtsortname.Location = new System.Drawing.Point(1, 18);
            this.txtsortname.MaxLength = 8;
            this.txtsortname.Name = "txtsortname";
            this.txtsortname.Size = new System.Drawing.Size(77, 21);
            this.txtsortname.TabIndex = 0;
            // 
            // linkAddSort
            // 
            this.linkAddSort.AutoSize = true;
            this.linkAddSort.Location = new System.Drawing.Point(1, 43);
            this.linkAddSort.Name = "linkAddSort";
            this.linkAddSort.Size = new System.Drawing.Size(53, 12);
            this.linkAddSort.TabIndex = 1;
            this.linkAddSort.TabStop = true;
            this.linkAddSort.Text = "确定添加";
            this.linkAddSort.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkAddSort_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(1, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "分类名称";
            // 
            // panelAdd
            // 
            this.panelAdd.BackColor = System.Drawing.Color.White;
            this.panelAdd.Controls.Add(this.labelsortid);
            this.panelAdd.Controls.Add(this.label1);
            this.panelAdd.Controls.Add(this.linkAddSort);
            this.panelAdd.Controls.Add(this.txtsortname);
            this.panelAdd.Location = new System.Drawing.Point(13, 326);
            this.panelAdd.Name = "panelAdd";
            this.panelAdd.Size = new System.Drawing.Size(93, 58);
            this.panelAdd.TabIndex = 3;
            this.panelAdd.Visible = false;
            // 
            // labelsortid
            // 
            this.labelsortid.AutoSize = true;
            this.labelsortid.Location = new System.Drawing.Point(61, 4);
            this.labelsortid.Name = "labelsortid";
            this.labelsortid.Size = new System.Drawing.Size(11, 12);
            this.labelsortid.TabIndex = 3;
            this.labelsortid.Text = "0";
            this.labelsortid.Visible = false;
            // 
            // quickStart1
            // 
            this.quickStart1.BackColor = System.Drawing.Color.White;
            this.quickStart1.Location = new System.Drawing.Point(754, 44);
            this.quickStart1.Name = "quickStart1";
            this.quickStart1.Size = new System.Drawing.Size(30, 340);
            this.quickStart1.TabIndex = 20;
            // 
            // APP_Desk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::MyDesk.Properties.Resources.MyDesk_bg;
            this.ClientSize = new System.Drawing.Size(792, 373);
            this.Controls.Add(this.quickStart1);
            this.Controls.Add(this.pictureClose);
            this.Controls.Add(this.pictureUp);
            this.Controls.Add(this.pictureDown);
            this.Controls.Add(this.panelAdd);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.panelMenu);
            this.Controls.Add(this.pictureLogo);
            this.Controls.Add(this.labeltitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "APP_Desk";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MyDesk 个性桌面";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.APP_Desk_FormClosing);
            this.Load += new System.EventHandler(this.APP_Desk_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
            this.contextMenuDesk.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureClose)).EndInit();
            this.contextMenuMyButton.ResumeLayout(false);
            this.panelAdd.ResumeLayout(false);
            this.panelAdd.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

}
