/*
 * A pop-up base that also records a name string given to Init.
 */
namespace ShopOL
{
    /// <summary>
    /// 道具弹窗基类
    /// </summary>
    public class BagPopBase : PopBase
    {
        public string m_BagPopName { get; private set; }

        public void Init(string Name)
        {
            m_BagPopName = Name;
        }
    }
}
