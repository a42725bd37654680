// Stand-in for an HWork extension control: an assembly that Config.xml lists in an <item>
// (namespace Extension, path Extension.dll), whose Extension.MyControl implements
// IControl.IControl. HWork adds a button for it in its left panel; the button shows this control.
using System.Windows.Forms;

namespace Extension
{
    public class MyControl : UserControl, IControl.IControl
    {
        public MyControl()
        {
            Dock = DockStyle.Fill;
            Controls.Add(new Label { Text = "扩展控件 Extension.MyControl", AutoSize = true, Top = 10, Left = 10 });
        }
    }
}
