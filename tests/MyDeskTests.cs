/*
 * Drives the desk application through its forms and its table classes, checking what the windows
 * show and what the database ends up holding. Private handlers are invoked by name through Stand,
 * and modal dialogs are handled with Stand.Answer, whose returned string is the dialog's caption
 * or message. Each test runs on a fresh database from Stand.NewDatabase and a new APP_Desk,
 * disposed afterwards. Category 1 already exists in every new database: the tests count it and
 * find its button as 我的桌面.
 */
extern alias desk;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using desk::MyDesk;
using desk::QuickStartHotKey;
using Xunit;

public class MyDeskTests : IDisposable
{
    readonly APP_Desk desk;
    /// <summary>
    /// Field initializers run before the constructor body, so the fresh database already exists
    /// when APP_Desk is constructed.
    /// </summary>
    readonly string dir = Stand.NewDatabase();
    readonly string notepad = Path.Combine(Stand.Top, "stubs/bootdir/WINDOWS/NOTEPAD.EXE");

    public MyDeskTests()
    {
        desk = new APP_Desk();
    }

    /// <summary>
    /// xUnit creates one instance per test and calls this afterwards, so no window survives into
    /// the next test.
    /// </summary>
    public void Dispose()
    {
        desk.Dispose();
    }

    /// <summary>
    /// Returns the new row's id by taking the largest id, which holds only while the new row has
    /// the highest one.
    /// </summary>
    static int AddLink(int sortid, string name, string path, int x = 0)
    {
        tb_applink.Add(new tb_applinkinfo { sortid = sortid, appname = name, filepath = path, x = x });
        return tb_applink.GetMaxId();
    }

    Panel Menu { get { return Stand.Get<Panel>(desk, "panelMenu"); } }

    /// <summary>
    /// Cast throws if panelMain ever holds a control that is not a MyAppLink.
    /// </summary>
    MyAppLink[] Links { get { return Stand.Get<Panel>(desk, "panelMain").Controls.Cast<MyAppLink>().ToArray(); } }

    /// <summary>
    /// Single throws when no button, or more than one, carries the name.
    /// </summary>
    MyButton Category(string name) { return Menu.Controls.Cast<MyButton>().Single(b => b.Text == name); }

    string Log { get { return File.ReadAllText(Path.Combine(dir, "quickstart.log")); } }

    [Fact]
    public void MainWindowShowsCategoriesTheFirstOnesLinksAndTheQuickBar()
    {
        tb_sort.Add("学习");
        AddLink(1, "Notes", notepad);
        AddLink(2, "Other", notepad);
        desk.Show();

        // Only the first category's link is shown, so Other, filed under category 2, is absent.
        Assert.Equal(new Size(792, 400), desk.Size);
        Assert.Equal(new[] { "我的桌面", "学习" }, Menu.Controls.Cast<MyButton>().Select(b => b.Text));
        Assert.Equal("Notes", Links.Single().AppName);
        Assert.Equal(5, Stand.Get<Panel>(Stand.Get<QuickStart>(desk, "quickStart1"), "panelMenu").Controls.Count);

        // The up arrow collapses the window to a 28-pixel strip and the down arrow restores the
        // full 400 height.
        Stand.Call(desk, "pictureUp_Click", null, null);
        Assert.Equal(28, desk.Height);
        Stand.Call(desk, "pictureDown_Click", null, null);
        Assert.Equal(400, desk.Height);
    }

    [Fact]
    public void CategoryNameIsCheckedThenAddedRenamedAndDeletedWithItsLinks()
    {
        desk.Show();
        TextBox name = Stand.Get<TextBox>(desk, "txtsortname");
        Action save = () => Stand.Call(desk, "linkAddSort_LinkClicked", null, null);
        Func<string> error = () => Stand.Get<ErrorProvider>(desk, "err").GetError(name);

        Stand.Call(desk, "添加ToolStripMenuItem_Click", null, null);
        // The add form is opened first, and saving with an empty box must be refused.
        save();
        Assert.Equal("不能空", error());
        // Five characters are over the limit, while the four-character name below is accepted.
        name.Text = "工作学习啊";
        save();
        Assert.Equal("请输入四个文字或者八个英文字符", error());
        name.Text = "工作学习";
        save();
        Assert.Equal(2, tb_sort.GetCount());
        MyButton added = Category("工作学习");

        // A right mouse down selects the button that the rename and delete items then act on.
        Stand.Call(desk, "linkMouseDown", added, Stand.Mouse(MouseButtons.Right));
        Stand.Call(desk, "修改ToolStripMenuItem_Click", null, null);
        name.Text = "学习";
        save();
        Assert.Equal("学习", tb_sort.GetList().Rows[1]["sortname"]);
        // The rename reuses the existing button rather than creating a new one.
        Assert.Same(added, Category("学习"));

        AddLink(added.Id, "Notes", notepad);
        Stand.Call(desk, "linkMouseDown", added, Stand.Mouse(MouseButtons.Right));
        // Confirming with Yes deletes the category together with the links filed under it.
        Stand.Answer(() => Stand.Call(desk, "删除分类ToolStripMenuItem_Click", null, null), DialogResult.Yes);
        Assert.Equal(1, tb_sort.GetCount());
        Assert.Empty(tb_applink.GetList(""));
        Assert.Single(Menu.Controls);

        MyButton active = Category("我的桌面");
        Stand.Call(desk, "linkMouseDown", active, Stand.Mouse(MouseButtons.Right));
        string refused = null;
        // The outer answer confirms the delete, and the inner one dismisses the refusal message
        // and returns its text.
        Stand.Answer(() => refused = Stand.Answer(() => Stand.Call(desk, "删除分类ToolStripMenuItem_Click", null, null), DialogResult.OK), DialogResult.Yes);
        Assert.Equal("当前活动分类不能删.", refused);
        Assert.Equal(1, tb_sort.GetCount());
    }

    [Fact]
    public void LeftClickOnACategoryShowsItsLinksInRedAndRightClickDoesNot()
    {
        tb_sort.Add("学习");
        AddLink(2, "Other", notepad);
        desk.Show();
        MyButton second = Category("学习");
        Label label = Stand.Get<Label>(second, "labeltxt");

        // A right click must leave category 1 active.
        Stand.Call(second, "labeltxt_Click", label, Stand.Mouse(MouseButtons.Right));
        Assert.Equal(1, desk.Sortid);

        Stand.Call(second, "labeltxt_Click", label, Stand.Mouse(MouseButtons.Left));
        Assert.Equal(2, desk.Sortid);
        Assert.Equal("Other", Links.Single().AppName);
        Assert.Equal(Color.Red, label.ForeColor);
        Assert.Equal(Color.Black, Category("我的桌面").labeltxt.ForeColor);

        // The background picture forwards its own mouse events, so a left click selects and a
        // right mouse down fills the name box like the label does.
        PictureBox background = Stand.Get<PictureBox>(Category("我的桌面"), "picturebg");
        Stand.Call(background, "OnClick", Stand.Mouse(MouseButtons.Left));
        Assert.Equal(1, desk.Sortid);
        Stand.Call(background, "OnMouseDown", Stand.Mouse(MouseButtons.Right));
        Assert.Equal("我的桌面", Stand.Get<TextBox>(desk, "txtsortname").Text);
    }

    static void Fill(Form dialog, string name, string path)
    {
        Stand.Get<TextBox>(dialog, "txtName").Text = name;
        Stand.Get<TextBox>(dialog, "txtPath").Text = path;
        Stand.Get<Button>(dialog, "buttonOK").PerformClick();
    }

    [Fact]
    public void DoubleClickOnTheDeskAddsAShortcutAndStoresItsPlace()
    {
        tb_sort.Add("学习");
        AddLink(1, "Notes", notepad);
        desk.Show();

        // The returned string is the add dialog's caption.
        string caption = Stand.Answer(() => Stand.Call(desk, "panelMain_DoubleClick", null, EventArgs.Empty), f => Fill(f, "Pad", notepad));

        Assert.Equal("添加快捷方式", caption);
        MyAppLink added = Links.Last();
        Assert.Equal("Pad", added.AppName);
        tb_applinkinfo stored = tb_applink.GetModel(added.Id);
        Assert.Equal(notepad, stored.filepath);
        // Notes already holds the slot at x 0, so the new icon is placed in the next slot, 70
        // pixels to the right.
        Assert.Equal(new Point(70, 0), new Point(stored.x, stored.y));
        Assert.Null(desk.app);

        Action add = () => Stand.Call(desk, "panelMain_DoubleClick", null, EventArgs.Empty);
        // Index 1 files the link under the second category, so it is not shown on the current
        // desk.
        Stand.Answer(add, f => { Stand.Get<ComboBox>(f, "comboSort").SelectedIndex = 1; Fill(f, "Other", notepad); });
        Stand.Call(desk, "MenuClick", Category("学习"), EventArgs.Empty);
        // Cancelling the dialog must add nothing, which leaves Other as the only link in the
        // category.
        Stand.Answer(add, f => Stand.Get<Button>(f, "buttonCancel").PerformClick());
        Assert.Equal("Other", Links.Single().AppName);
    }

    [Fact]
    public void AddLinkRefusesAnEmptyNameAndCancelSavesNothing()
    {
        desk.Show();
        AddLink dialog = new AddLink(desk, null);
        dialog.Show();
        // A name of a single space counts as empty.
        Fill(dialog, " ", notepad);
        Assert.Equal("不能空", Stand.Get<ErrorProvider>(dialog, "err").GetError(Stand.Get<TextBox>(dialog, "txtName")));
        Stand.Get<Button>(dialog, "buttonCancel").PerformClick();
        Assert.Empty(tb_applink.GetList(""));
        // After a cancel, desk.app holds a model whose Id is still 0.
        Assert.Equal(0, desk.app.Id);
    }

    [Fact]
    public void ShortcutOpensItsTargetSaysWhenItIsMissingAndIsEditedAndDeleted()
    {
        tb_sort.Add("学习");
        AddLink(1, "Notes", notepad);
        AddLink(1, "Gone", "/nowhere/gone.txt");
        desk.Show();
        MyAppLink notes = Links[0], gone = Links[1];

        Stand.Call(notes, "Ico_DoubleClick", null, EventArgs.Empty);
        // The program is started asynchronously, so the log is polled every 100 ms for at most 5
        // seconds.
        for (int i = 0; i < 50 && !File.Exists(Path.Combine(dir, "quickstart.log")); i++) System.Threading.Thread.Sleep(100);
        Assert.Equal("NOTEPAD.EXE", Log.Trim());
        Assert.Equal("目标地址不存在.请检查目标地址", Stand.Answer(() => Stand.Call(gone, "打开ToolStripMenuItem_Click", null, null), DialogResult.OK));

        // Moving the link to category 2 takes it off the current desk, so it is hidden.
        Stand.Answer(() => Stand.Call(gone, "属性ToolStripMenuItem1_Click", null, null), f =>
        {
            Stand.Get<ComboBox>(f, "comboSort").SelectedIndex = 1;
            Fill(f, "Moved", notepad);
        });
        Assert.False(gone.Visible);
        tb_applinkinfo moved = tb_applink.GetModel(gone.Id);
        Assert.Equal(new object[] { 2, "Moved", notepad }, new object[] { moved.sortid, moved.appname, moved.filepath });

        Stand.Call(notes, "删除ToolStripMenuItem_Click", null, null);
        Assert.False(notes.Visible);
        Assert.Null(tb_applink.GetModel(notes.Id));
    }

    [Fact]
    public void DroppedIconIsClampedToThePanelAndStored()
    {
        AddLink(1, "Notes", notepad);
        desk.Show();
        MyAppLink link = Links.Single();

        // Dropped at (520, -5), the icon is clamped to x 500 and y 0, and that position is both
        // stored and applied.
        link.Location = new Point(520, -5);
        Stand.Call(desk, "ICOMouseUp", link, Stand.Mouse(MouseButtons.Left));

        tb_applinkinfo stored = tb_applink.GetModel(link.Id);
        Assert.Equal(new Point(500, 0), new Point(stored.x, stored.y));
        Assert.Equal(new Point(500, 0), link.Location);
    }

    [Fact]
    public void AutoArrangeLaysIconsOnTheGridAndStoresThemOnYes()
    {
        for (int i = 0; i < 10; i++) AddLink(1, "App" + i, notepad, 300);
        desk.Show();

        Stand.Answer(() => Stand.Call(desk, "自动排列图标ToolStripMenuItem_Click", null, null), DialogResult.Yes);

        // Nine icons fit on a row at 70-pixel steps, from 0 to 560, so the tenth wraps to x 0 on
        // the row at y 70.
        Assert.Equal(new[] { 0, 70, 140, 210, 280, 350, 420, 490, 560, 0 }, tb_applink.GetList("").Select(l => l.x));
        Assert.Equal(70, tb_applink.GetList("").Last().y);
    }

    [Fact]
    public void QuickStartStartsItsProgramsAndSaysWhenOneIsMissing()
    {
        desk.Show();
        Control[] icons = Stand.Get<Panel>(Stand.Get<QuickStart>(desk, "quickStart1"), "panelMenu").Controls.Cast<Control>().ToArray();
        QuickStart bar = Stand.Get<QuickStart>(desk, "quickStart1");

        // The third quick-bar icon starts the stub notepad, which is checked through the log like
        // the shortcut test.
        Stand.Call(bar, "PicClick", icons[2], EventArgs.Empty);
        for (int i = 0; i < 50 && !File.Exists(Path.Combine(dir, "quickstart.log")); i++) System.Threading.Thread.Sleep(100);
        Assert.Equal("NOTEPAD.EXE", Log.Trim());

        // PicClick reads a Tag string whose part before the bar is a path that does not exist, so
        // a missing-target message is expected.
        PictureBox missing = new PictureBox { Tag = "/nowhere/gone.exe|" };
        Assert.Equal("目标地址不存在.请检查地址", Stand.Answer(() => Stand.Call(bar, "PicClick", missing, EventArgs.Empty), DialogResult.OK));
    }

    [Fact]
    public void ASecondStartSaysItIsRunningAndEnds()
    {
        string fake = Path.Combine(dir, "MyDesk");
        // Two copies of sleep named MyDesk run for 30 seconds, so the running-process check in
        // Main finds the name already taken.
        File.Copy("/bin/sleep", fake);
        Process[] running = { Process.Start(fake, "30"), Process.Start(fake, "30") };
        try
        {
            string said = Stand.Answer(() => typeof(APP_Desk).Assembly.GetType("MyDesk.Program").GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null), DialogResult.OK);
            Assert.Equal("MyDesk已经启动,请勿重复启动,双击系统图标将显示主界面.", said);
        }
        finally
        {
            // Both copies are killed even when the assertion fails, so they never outlive the
            // test.
            foreach (Process p in running) p.Kill();
        }
    }

    [Fact]
    public void SortsRoundTripAndTheirIdsAreOrdered()
    {
        // Apostrophes in names check that quoting survives a round trip. The new ids are 2 and 3,
        // and deleting id 1 leaves min 2, max 3 and count 2.
        tb_sort.Add("O'Brien");
        tb_sort.Add("Third");
        tb_sort.Update(2, "It's");
        tb_sort.Del(1);

        DataTable sorts = tb_sort.GetList();
        Assert.Equal(new[] { "It's", "Third" }, sorts.Rows.Cast<DataRow>().Select(r => r["sortname"].ToString()));
        Assert.Equal(2, tb_sort.GetMimId());
        Assert.Equal(3, tb_sort.GetMaxId());
        Assert.Equal(2, tb_sort.GetCount());
    }

    [Fact]
    public void AppLinksRoundTripAndDeleteByIdOrCategory()
    {
        int first = AddLink(1, "It's", notepad, 10);
        int second = AddLink(2, "B", "/b");
        AddLink(2, "C", "/c");
        tb_applinkinfo model = tb_applink.GetModel(first);
        model.y = 20;
        tb_applink.Update(model);

        tb_applinkinfo stored = tb_applink.GetModel(first);
        Assert.Equal(new object[] { 1, "It's", notepad, 10, 20 }, new object[] { stored.sortid, stored.appname, stored.filepath, stored.x, stored.y });
        Assert.Equal(new[] { "B", "C" }, tb_applink.GetList(" sortid=2 ").Select(l => l.appname));
        // DeleteList(2) then removes C, the last link in category 2. GetMaxId returning first
        // shows that it reports the largest remaining id.
        tb_applink.Delete(second);
        Assert.Null(tb_applink.GetModel(second));
        tb_applink.DeleteList(2);
        Assert.Equal(first, tb_applink.GetList("").Single().id);
        Assert.Equal(first, tb_applink.GetMaxId());
    }

    [Fact]
    public void GetIcoGivesNoIconForAFileWithoutOne()
    {
        string text = Path.Combine(dir, "a.txt");
        File.WriteAllText(text, "");

        // A text file and a missing file both give null, while the stub executable gives a
        // 32-pixel large icon and a 16-pixel small one.
        Assert.Null(GetIco.GetIconByFileName(text));
        Assert.Null(GetIco.GetSmallIconByFileName(Path.Combine(dir, "missing.exe")));
        Assert.Equal(32, GetIco.GetIconByFileName(notepad).Width);
        Assert.Equal(16, GetIco.GetSmallIconByFileName(notepad).Width);
        Assert.NotNull(GetIco.GetShell32Ico(4, true));
    }
}
