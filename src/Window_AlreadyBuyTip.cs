namespace ShopOL
{
    /// <summary>
    /// 已购买提示窗口
    /// </summary>
    public class Window_AlreadyBuyTip : WindowBase
    {
    }
}
