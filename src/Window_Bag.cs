/*
 * The in-mission item bar window; its buttons play the click sound and open the settings window,
 * or close that window without a sound.
 */
namespace ShopOL
{
    /// <summary>
    /// 关卡中的道具栏，带设置按钮
    /// </summary>
    public class Window_Bag : WindowBase
    {
        public void Btn_Setting()
        {
            SoundManager.Instance.PlayEffect(SoundName.common_button);
            WindowManager.Instance.OpenWindow<Window_Setting>(WindowName.Window_Setting);
        }

        public void Btn_CloseSetting()
        {
            WindowManager.Instance.CloseWindow(WindowName.Window_Setting);
        }
    }
}
