/*
 * xUnit tests that drive the HWork main window, the reminder control and the updater through
 * private members reached by the Stand helper. Message boxes are answered as they appear. Each
 * test gets a fresh database and a shown App_Main with its timer stopped. Dispose restores the
 * shipped Config.xml, aborts the reminder thread and disposes the tray icon, so nothing carries
 * over between tests. The update tests start a local Python HTTP server on port 8000 and pump the
 * message loop until the asynchronous work finishes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HWork;
using Xunit;

public class HWorkTests : IDisposable
{
    /// <summary>
    /// A fresh database per test. The returned folder is also used to serve a custom update.xml.
    /// </summary>
    readonly string dir = Stand.NewDatabase();
    readonly App_Main main = new App_Main();
    readonly string config = Path.Combine(Application.StartupPath, "Config.xml");
    readonly string shipped;

    public HWorkTests()
    {
        // The config text is captured before any test changes it, so Dispose can write it back.
        shipped = File.ReadAllText(config);
        Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        main.Show();
        // The main form's timer is stopped so it cannot fire while a test runs.
        Stand.Get<System.Windows.Forms.Timer>(main, "timer").Stop();
    }

    public void Dispose()
    {
        File.WriteAllText(config, shipped);
        // The reminder loop never ends by itself, so it is aborted here.
        Reminders.DingShiThread.Abort();
        // The tray icon is disposed explicitly, so it does not stay visible after the form is
        // gone.
        Stand.Get<NotifyIcon>(main, "notify").Dispose();
        main.Dispose();
    }

    T Part<T>(string field) { return Stand.Get<T>(main, field); }

    Remind Reminders { get { return Part<Remind>("remind"); } }

    /// <summary>
    /// The one visible child of panelMain is the section on show. First throws if none is visible.
    /// </summary>
    Control Shown { get { return Part<Panel>("panelMain").Controls.Cast<Control>().First(c => c.Visible); } }

    static void Click(HWork.MyButton button)
    {
        // Clicks are made through the button's label handler, which is how a user click reaches
        // it.
        Stand.Call(button, "labeltxt_Click", null, EventArgs.Empty);
    }

    static Process Serve(string folder)
    {
        Process server = Process.Start(new ProcessStartInfo("python3", "-m http.server 8000 --bind 127.0.0.1 --directory \"" + folder + "\"") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        // Tries to connect up to 100 times, 100 ms apart, so it waits about 10 seconds for the
        // port to open.
        for (int i = 0; i < 100; i++)
        {
            try { new TcpClient("127.0.0.1", 8000).Close(); break; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        return server;
    }

    static void Pump(Func<bool> done)
    {
        // Runs up to 150 rounds of 100 ms, about 15 seconds, processing events so WebClient
        // completions and BeginInvoke calls can run. On timeout it just returns and leaves the
        // asserts to fail.
        for (int i = 0; i < 150 && !done(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(100);
        }
    }

    [Fact]
    public void WindowIsCutFromItsBackgroundHidesToTheTrayAndComesBack()
    {
        Assert.Equal(new Size(592, 298), main.Size);
        Assert.Equal("健康工作专家 - 健康工作从这里开始", Part<Label>("labeltitle").Text);
        Assert.True(Part<NotifyIcon>("notify").Visible);

        // Hiding goes through pictureMix; the window comes back either through the tray menu or a
        // double-click on the tray icon.
        Stand.Call(main, "pictureMix_Click", null, null);
        Assert.False(main.Visible);
        Stand.Call(main, "显示ToolStripMenuItem_Click", null, null);
        Assert.True(main.Visible);
        Stand.Call(main, "pictureMix_Click", null, null);
        Stand.Call(main, "notify_DoubleClick", null, null);
        Assert.True(main.Visible);
    }

    [Fact]
    public void ExitAbortsTheReminderThread()
    {
        Thread thread = Reminders.DingShiThread;
        Stand.Call(main, "退出ToolStripMenuItem_Click", null, null);
        // A join within five seconds shows that the exit handler stopped the reminder thread.
        Assert.True(thread.Join(5000));
        Application.DoEvents();
    }

    [Fact]
    public void SectionButtonsSwitchBetweenTheIllnessAndReminderPanels()
    {
        // The reminder section is the one shown at start.
        Assert.Same(Reminders, Shown);

        Click(Part<HWork.MyButton>("myBing"));
        Assert.Same(Part<Bing>("bing"), Shown);
        Assert.Contains("颈椎病", Stand.Get<TextBox>(Part<Bing>("bing"), "txtContent").Text);

        Click(Part<HWork.MyButton>("myRemind"));
        Assert.Same(Reminders, Shown);

        HWork.MyButton bing = Part<HWork.MyButton>("myBing");
        PictureBox background = Stand.Get<PictureBox>(bing, "picturebg");
        Image normal = background.BackgroundImage;
        bool clicked = false;
        bing.Click += delegate { clicked = true; };
        // Hovering swaps the background image. Clicking the background both switches the section
        // and raises the button's own Click.
        Stand.Call(background, "OnMouseEnter", EventArgs.Empty);
        Assert.NotSame(normal, background.BackgroundImage);
        Stand.Call(background, "OnClick", EventArgs.Empty);
        Assert.Same(Part<Bing>("bing"), Shown);
        Assert.True(clicked);
    }

    [Fact]
    public void RemindersAreListedAddedChangedAndDeletedOneATime()
    {
        Remind remind = Reminders;
        TextBox text = Stand.Get<TextBox>(remind, "txtStr");
        DateTimePicker time = Stand.Get<DateTimePicker>(remind, "dateTime");
        ListView list = Stand.Get<ListView>(remind, "listRemind");
        // press clicks a button and returns the message box text it produced, answering OK. It
        // returns null when no box appeared.
        Func<string, string> press = button => Stand.Answer(() => Stand.Get<Button>(remind, button).PerformClick(), DialogResult.OK);

        Assert.Equal("提醒内容不能空.", press("buttonAdd"));
        text.Text = "喝水";
        time.Value = new DateTime(2030, 1, 1, 9, 0, 0);
        Assert.Null(press("buttonAdd"));
        text.Text = "休息";
        // Same 09:00 time as the first reminder, so Add is refused.
        Assert.Equal("该时间已有提醒,请换一个时间.", press("buttonAdd"));
        time.Value = new DateTime(2030, 1, 1, 10, 0, 0);
        Assert.Null(press("buttonAdd"));
        // The 10:00 reminder is listed before the 09:00 one.
        Assert.Equal(new[] { "2030-01-01 10:00 休息 未提醒", "2030-01-01 09:00 喝水 未提醒" },
            list.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));

        list.Items[0].Selected = true;
        text.Text = "散步";
        time.Value = new DateTime(2030, 1, 1, 9, 0, 0);
        // Moving the 10:00 reminder onto 09:00 is refused. Moving it to 11:00 then succeeds.
        Assert.Equal("该时间已有提醒,请换一个时间.", press("buttonUpdate"));
        time.Value = new DateTime(2030, 1, 1, 11, 0, 0);
        Assert.Null(press("buttonUpdate"));
        Assert.Equal("散步", list.Items[0].SubItems[1].Text);
        Assert.Equal("2030-01-01 11:00", list.Items[0].Text);

        // After the rebuild, the second row is the 09:00 reminder, which is deleted.
        list.Items[1].Selected = true;
        Assert.Null(press("buttonDel"));
        Assert.Equal("散步", list.Items.Cast<ListViewItem>().Single().SubItems[1].Text);
    }

    [Fact]
    public void ADueReminderPopsUpAndIsThenShownClosed()
    {
        while (DateTime.Now.Second > 45) Thread.Sleep(1000);
        // The wait above leaves at least 15 seconds of the minute, so at least one five-second
        // poll sees this HH:mm while it still matches.
        new tb_Remind(0, 0, "站起来活动", DateTime.Now.ToString("yyyy-MM-dd HH:mm"), 0).Add();
        bool shown = false;

        // Pumps until the popup appears; the callback flags it and answers OK.
        string said = Stand.Answer(() => Pump(() => shown), f => { shown = true; f.DialogResult = DialogResult.OK; });

        Assert.Equal("站起来活动", said);
        // The fired reminder is stored as closed, and the list shows it that way.
        Assert.Equal(1, new tb_Remind().GetList("isclose=1").Rows.Count);
        Assert.Equal("已关闭", Stand.Get<ListView>(Reminders, "listRemind").Items[0].SubItems[2].Text);
    }

    [Fact]
    public void ExtensionButtonShowsThePluginControlAndAMissingConfigIsSaid()
    {
        Panel left = Part<Panel>("panelleft");
        // The only button in the left panel is the one added for the Extension plugin.
        HWork.MyButton button = (HWork.MyButton)left.Controls.Cast<Control>().Single();
        Assert.Equal("Extension", button.Text);

        Click(button);
        Assert.Equal("Extension.MyControl", Shown.GetType().FullName);

        // Without Config.xml, LoadControl warns that extensions cannot be used.
        File.Delete(config);
        Assert.Equal("配置文件不存在,扩展功能将不能使用.请更新应用程序.", Stand.Answer(main.LoadControl, DialogResult.OK));
    }

    [Fact]
    public void UpdateCheckAnsweredNoAsksAgainThenDownloadsTheListedFilesAndStoresTheNewVersion()
    {
        string downloaded = Path.Combine(Application.StartupPath, "readme-1.1.txt");
        // The stub folder serves an update to version 1.1 whose listed file is readme-1.1.txt.
        Process server = Serve(Path.Combine(Stand.Top, "stubs/update"));
        try
        {
            // Answering No leaves the version at 1.0.
            Assert.StartsWith("HWork检测到有新版本;\r\nHWork 1.1", Stand.Answer(() => main.HasUpdate(null, null), DialogResult.No));
            Assert.Equal("1.0", main.version);

            string asked = Stand.Answer(() => main.HasUpdate(null, null), DialogResult.Yes);
            Assert.StartsWith("HWork检测到有新版本;\r\nHWork 1.1", asked);
            // Answering Yes opens the Update form. Pumping continues until Finish sets the new
            // version.
            Pump(() => main.version == "1.1");

            Assert.Equal("1.1", main.version);
            Assert.Contains("<version>1.1</version>", File.ReadAllText(config));
            Assert.Equal(File.ReadAllText(Path.Combine(Stand.Top, "stubs/update/readme-1.1.txt")), File.ReadAllText(downloaded));
            // Once the versions match, no prompt appears.
            Assert.Null(Stand.Answer(() => main.HasUpdate(null, null), DialogResult.No));
        }
        finally
        {
            server.Kill();
            File.Delete(downloaded);
            // Any Update forms still open are disposed so they do not outlive the test.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is Update).ToArray()) f.Dispose();
        }
    }

    [Fact]
    public void AFailedDownloadIsSaidAndLeavesTheVersionAlone()
    {
        // The listed file does not exist on the server, so its download fails with an HTTP error.
        File.WriteAllText(Path.Combine(dir, "update.xml"), "<Product><Version>2.0</Version><File>missing.txt</File></Product>");
        Process server = Serve(dir);
        Update update = new Update("http://127.0.0.1:8000/update.xml", main);
        try
        {
            update.Show();
            Label state = Stand.Get<Label>(update, "labelState");
            Pump(() => state.Text.StartsWith("升级失败"));

            Assert.StartsWith("升级失败", state.Text);
            Assert.Equal("1.0", main.version);
            // Finish never ran, so Config.xml still holds the shipped text.
            Assert.Equal(shipped, File.ReadAllText(config));
        }
        finally
        {
            server.Kill();
            update.Dispose();
        }
    }

    [Fact]
    public void HelpHandsTheSiteToTheShellWhichMonoCannotOpen()
    {
        // Process.Start on the help site fails under Mono. The reflective call wraps that
        // Win32Exception in a TargetInvocationException.
        TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => Stand.Call(main, "pictureAsk_Click", null, null));
        Assert.IsType<Win32Exception>(e.InnerException);
    }

    [Fact]
    public void RemindTableRefusesATakenTimeAndClosesOnlyPastReminders()
    {
        Assert.True(new tb_Remind(0, 0, "past", "2000-01-01 08:00", 0).Add());
        Assert.True(new tb_Remind(0, 0, "coming", "2099-01-01 08:00", 0).Add());
        // A second reminder at an existing time is refused, and so is updating the first one onto
        // that time.
        Assert.False(new tb_Remind(0, 0, "again", "2099-01-01 08:00", 0).Add());
        tb_Remind first = new tb_Remind();
        first.GetModel(1);
        first.stime = "2099-01-01 08:00";
        Assert.False(first.Update());

        // Only the 2000 reminder is in the past, so it alone is closed.
        first.OldUpdate();

        DataTable open = first.GetList("isclose=0");
        Assert.Equal("coming", open.Rows.Cast<DataRow>().Single()["str"]);
        Assert.True(first.Del(2));
        Assert.Equal(1, first.GetList("1=1").Rows.Count);
        int pages;
        // With one row left, the paged query reports one page.
        SQLHelper.GetPage("tb_remind", "1=1", 1, 1, out pages, "stime", "remindid");
        Assert.Equal(1, pages);
    }
}
