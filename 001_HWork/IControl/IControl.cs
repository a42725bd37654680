namespace IControl
{
    /// <summary>
    /// HWork 扩展控件接口. Config.xml 的每个 item 指明一个程序集, 其中的 [命名空间].MyControl
    /// 是实现本接口的控件, HWork 为它在左侧添加一个按钮.
    /// </summary>
    public interface IControl
    {
    }
}
