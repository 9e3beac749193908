/*
 * Drives a character image: it runs the PlayFrameBySprites animation while either waiting a set
 * time or moving the RectTransform with a DOTween tween, then stops the animation and calls the
 * optional callback. It also swaps the image's sprite from an asset bundle.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
namespace ShopOL
{
    public class Person : MonoBehaviour
    {
        public PlayFrameBySprites m_PlayFrame;
        public RectTransform m_RectTransform;
        public Image m_Image;
        public void MarkTime(float duration, Action endCall = null)
        {
            m_PlayFrame.Play();
            CoroutineManager.Instance.DelayStart(duration, () =>
            {
                m_PlayFrame.Stop();
                if (endCall != null)
                {
                    endCall();
                }
            });
        }
        public void DoRun(Vector2 pos, float duration, Action endCall)
        {
            m_PlayFrame.Play();
            // A linear ease keeps the move at constant speed; endCall runs only when the tween
            // completes, so a pause from RunStop leaves it uncalled.
            m_RectTransform.DOAnchorPos(pos, duration).SetEase(Ease.Linear).OnComplete(() =>
            {
                m_PlayFrame.Stop();
                if (endCall != null)
                {
                    endCall();
                }
            });
        }
        public void SetPos(Vector2 pos)
        {
            m_RectTransform.anchoredPosition = pos;
        }
        public void ChangeSprite(string AB_SpriteName)
        {
            if (m_Image != null)
            {
                m_Image.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.shoponlinetextures, AB_SpriteName);
                // SetNativeSize resizes the rect to the new sprite, so sprites of different sizes
                // keep their pixel dimensions.
                m_Image.SetNativeSize();
            }
        }
        public void SetStand()
        {
            if (m_Image != null)
            {
                m_Image.sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.shoponlinetextures, "CatM2_01_0023_猫");
                m_Image.SetNativeSize();
            }
        }

        public void SetActive(bool flag)
        {
            this.gameObject.SetActive(flag);
        }

        public void RunStop()
        {
            // DOPause pauses every tween on this RectTransform, not only the one started by DoRun.
            m_RectTransform.DOPause();
            m_PlayFrame.Stop();
        }
    }
}
