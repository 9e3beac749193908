/*
 * Shows the photo album: the finished picture once PhotoComplete is saved, otherwise each of the
 * six fragments the player owns. On the first opening, until PhotoGuide is saved, it runs a
 * two-step highlight guide in which Guide01 hands off to Guide02 through HighLight callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ShopOL
{
    public class Window_PhotoAlbum : WindowBase
    {
        public Image[] PhotoDebris;
        public Image Complete;

        /// <summary>
        /// Assigned only when the guide runs, so Guide01 and Guide02 must not be called before Open
        /// sets it.
        /// </summary>
        private HighLight m_HighLight;
        public override void Init(WindowName Name)
        {
            base.Init(Name);
        }

        public override void Open()
        {
            base.Open();
            if (GameDataManager.GetSetttingData("PhotoGuide", false) == false)
            {
                m_HighLight = UIRoot.Instance.m_HighLight;
                Guide01();
            }
            if (GameDataManager.GetSetttingData("PhotoComplete", false))
            {
                Complete.Visiable();
                // The count of six is fixed in both loops, so PhotoDebris needs at least six
                // entries.
                for (int i = 0; i < 6; i++)
                {
                    PhotoDebris[i].SetActive(false);
                }
            }
            else
            {
                // Fragments without a HaveDebris flag are not deactivated here; they keep whatever
                // active state they already had.
                for (int i = 0; i < 6; i++)
                {
                    if (GameDataManager.GetSetttingData("HaveDebris" + i, false))
                    {
                        PhotoDebris[i].SetActive(true);
                    }
                }
            }

        }

        public void Btn_Close()
        {
            Close();
        }

        private void Guide01()
        {
            m_HighLight.ShowHighLight();
            m_HighLight.m_GuideBg.rectTransform.sizeDelta = new Vector2(540, 160);
            m_HighLight.SetLightGuide(new Vector2(0, 0), LanguageManager.Instance.GetText("162"));
            m_HighLight.m_LightBtn.SetActive(true);
            m_HighLight.m_LightBtnCanvas.overrideSorting = true;
            // Guide02 runs when the highlight button is pressed, not immediately.
            m_HighLight.HighLightCall(() => { Guide02(); });
        }
        private void Guide02()
        {
            m_HighLight.m_GuideBg.rectTransform.sizeDelta = new Vector2(540, 160);
            m_HighLight.SetLightGuide(new Vector2(), LanguageManager.Instance.GetText("163"));
            m_HighLight.HighLightCall(() =>
            {
                m_HighLight.SetLightGuide(new Vector2(), null);
                m_HighLight.m_LightBtn.SetActive(false);
                m_HighLight.HideHighLight();
                // The flag is saved only in this final callback, so leaving before the guide
                // finishes repeats it on the next Open.
                GameDataManager.SaveSetting("PhotoGuide", "1");
            });
        }

    }
}
