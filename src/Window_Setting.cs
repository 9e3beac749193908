/*
 * Settings window with a sound toggle and a language switch; the sound icon uses sprite 0 for on
 * and 1 for off, set in Init from GameDataManager.IsOpenSound and flipped on each click. The
 * language button cycles the stored language and reloads the language table so the caption
 * refreshes at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ShopOL
{
    public class Window_Setting : WindowBase
    {
        public Image m_Sound;
        public Text m_LanguageText;
        public Sprite[] m_SoundSprites;

        public override void Init(WindowName Name)
        {
            base.Init(Name);
            m_LanguageText.text = LanguageManager.Instance.GetText("10000");
            if (GameDataManager.IsOpenSound)
            {
                m_Sound.sprite = m_SoundSprites[0];
            }
            else
            {
                m_Sound.sprite = m_SoundSprites[1];
            }
        }

        /// <summary>
        /// 按下音效按钮
        /// </summary>
        public void Btn_SoundClick()
        {
            // Turning sound on starts the sound system before playing the click and the background
            // music, so both can be heard; turning it off plays no click.
            if (GameDataManager.IsOpenSound)
            {
                GameDataManager.IsOpenSound = false;
                m_Sound.sprite = m_SoundSprites[1];
                SoundManager.Instance.StopSound();
            }
            else
            {
                GameDataManager.IsOpenSound = true;
                m_Sound.sprite = m_SoundSprites[0];
                SoundManager.Instance.StartSound();
                SoundManager.Instance.PlayEffect(SoundName.common_button);
                SoundManager.Instance.PlayBGM(SoundName.Bgm_Normal);
            }
        }
        /// <summary>
        /// 按下语言按钮
        /// </summary>
        public void Btn_LanguageClick()
        {
            // The cycle runs 1 to 2, 2 to 6, 6 to 1; any other stored value is left as it is, but
            // the table is still reloaded.
            switch (GameDataManager.Language)
            {
                case 1:
                    GameDataManager.Language = 2;
                    break;
                case 2:
                    GameDataManager.Language = 6;
                    break;
                case 6:
                    GameDataManager.Language = 1;
                    break;
            }
            LanguageManager.Instance.GetLanguageInfo();
            m_LanguageText.text = LanguageManager.Instance.GetText("10000");
        }
    }
}
