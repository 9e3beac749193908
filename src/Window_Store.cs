namespace ShopOL
{
    /// <summary>
    /// 商店窗口
    /// </summary>
    public class Window_Store : WindowBase
    {
    }
}
