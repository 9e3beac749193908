/*
 * Adds shorthand methods to Image. SetActive switches the whole object, while Visiable and
 * InVisiable only enable or disable the component, leaving children and scripts running.
 */
using UnityEngine.UI;

namespace ShopOL
{
    /// <summary>
    /// UI扩展方法
    /// </summary>
    public static class UIExtension
    {
        //显示/隐藏图片所在物体
        public static void SetActive(this Image image, bool value)
        {
            image.gameObject.SetActive(value);
        }

        //图片可见
        public static void Visiable(this Image image)
        {
            image.enabled = true;
        }

        //图片不可见
        public static void InVisiable(this Image image)
        {
            image.enabled = false;
        }
    }
}
