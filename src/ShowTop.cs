/*
 * Passes m_TextID to UIRoot's ShowTop whenever this UI element receives a pointer click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace ShopOL
{
    public class ShowTop : MonoBehaviour, IPointerClickHandler
{
        public string m_TextID;
        public void OnPointerClick(PointerEventData eventData)
        {
            UIRoot.Instance.ShowTop(m_TextID);
        }
    }
}
