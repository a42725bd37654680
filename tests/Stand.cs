extern alias desk;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests share: a fresh database per test, reaching the forms' private members, and
/// answering the dialogs and message boxes that the program opens.
/// </summary>
static class Stand
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static readonly string Top = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

    /// <summary>A new database from HWork.sql in a folder of its own, also the working folder.</summary>
    public static string NewDatabase()
    {
        string dir = Path.Combine(Path.GetTempPath(), "hwork-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, "HWork.dll");
        Process.Start(new ProcessStartInfo("/bin/sh", "-c \"sqlite3 '" + file + "' < '" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HWork.sql") + "'\"") { UseShellExecute = false }).WaitForExit();
        desk::HWork.SQLHelper.connectionString = HWork.SQLHelper.connectionString = "Provider=Microsoft.Jet.OleDb.4.0; Data Source=" + file;
        Environment.CurrentDirectory = dir;
        return dir;
    }

    public static T Get<T>(object o, string field)
    {
        return (T)o.GetType().GetField(field, All).GetValue(o);
    }

    public static object Call(object o, string method, params object[] args)
    {
        return o.GetType().GetMethod(method, All).Invoke(o, args);
    }

    /// <summary>
    /// Runs call; the first form that opens meanwhile (a dialog or a message box) is handed to
    /// answer. Returns the message box's text, or the form's caption, or null when none opened.
    /// </summary>
    public static string Answer(Action call, Action<Form> answer)
    {
        string text = null;
        Form[] before = Application.OpenForms.Cast<Form>().ToArray();
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && !before.Contains(x));
            if (f == null) return;
            timer.Stop();
            FieldInfo message = f.GetType().GetField("msgbox_text", All);
            text = message != null ? (string)message.GetValue(f) : f.Text;
            answer(f);
        };
        timer.Start();
        try { call(); }
        finally { timer.Dispose(); }
        return text;
    }

    public static string Answer(Action call, DialogResult result)
    {
        return Answer(call, f => f.DialogResult = result);
    }

    public static MouseEventArgs Mouse(MouseButtons button)
    {
        return new MouseEventArgs(button, 1, 0, 0, 0);
    }
}
