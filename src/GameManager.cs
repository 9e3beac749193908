/*
 * Starts the game: Awake records the instance, sets frame and loading options and begins loading
 * every asset bundle. A coroutine waits for the bundles to finish, then Init builds the UI root
 * and initialises saves, language, missions and StartTalkingData in a fixed order. The class then
 * drives mission flow from the start screen (start, next, back to start). When the app goes to the
 * background it freezes time, and when it returns it shows the pause window. It also holds
 * CheckOriginal and button handlers that open per-platform pages.
 */
using FaceholderTools;
using P_SDK;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ShopOL
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager Instance { get; private set; }

        /// <summary>
        /// The number of MissionName values, used as the upper bound in BackToStart.
        /// </summary>
        private int m_MaxMissionIndex = Enum.GetValues(typeof(MissionName)).Length;

        private int BackMission;
        
        private void Awake()
        {
            Instance = this;
            // Caps rendering at 45 frames per second; runInBackground lets the player keep running
            // without focus where the platform allows it.
            Application.targetFrameRate = 45;
            Application.backgroundLoadingPriority = ThreadPriority.High;
            Application.runInBackground = true;


            //初始化AB包包管理器
            AssetBundleManager.Instance.Init();

            // Starts an async load for every AssetBundleNames value; nothing waits here, and the
            // coroutine below polls until all of them are done.
            var abNames = Enum.GetValues(typeof(AssetBundleNames));
            for (var i = 0; i < abNames.Length; i++)
            {
                AssetBundleManager.Instance.LoadAssetBundleAsync((AssetBundleNames)abNames.GetValue(i));
            }

            StartCoroutine(WaitForLoadAllAssetBundles());
        }


        public void Init()
        {

            // Marks Mission1 with 1 in PlayerPrefs on every launch.
            PlayerPrefs.SetInt(MissionName.Mission1.ToString(), 1);
            // UIRoot is built first from the prefab bundle because later steps reach it through
            // UIRoot.Instance: save-load errors show floating text, and MissionManager.Init takes
            // its panels from it.
            UIRoot uiRoot = UnityEngine.Object.Instantiate(AssetBundleManager.Instance.LoadAsset<GameObject>(AssetBundleNames.shoponlineprefabs, "UIRoot")).GetComponent<UIRoot>();
            uiRoot.Init();
            // Loads the saves before LanguageManager.Init, which reads and may set the Language
            // setting.
            GameDataManager.Init();
            LanguageManager.Instance.Init();
            MissionManager.Instance.Init();
            StartTalkingData.Instance.Init();
            

            // Tells the logo transition to open the start window when it finishes.
            LogoTransition.OpenLogoTransition().IsGoStartWindow = true;

        }
        private IEnumerator WaitForLoadAllAssetBundles()
        {
            // Polls once per frame until the bundle manager reports that loading has finished;
            // Init must not run earlier, since it loads prefabs and data from the bundles.
            while (AssetBundleManager.Instance.IsLoadAseetBundle)
                yield return 0;
            Init();
        }

        public void StartMission(MissionName MissionIndex)
        {


            // Swaps the start window for the bag window before the mission opens.
            WindowManager.Instance.CloseWindow(WindowName.Window_Start);
            WindowManager.Instance.OpenWindow<Window_Bag>(WindowName.Window_Bag);

            MissionManager.Instance.OpenMission(MissionIndex);
            // Every mission except the first one turns on the network check.
            if (MissionIndex == MissionName.Mission1)
            {
                Window_Bag window = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);
            }
            else
            {
                Window_Bag window = WindowManager.Instance.GetWindow<Window_Bag>(WindowName.Window_Bag);

                //开始联网检测
                PSDK.Instance.StartNetWorkCheck = true;
            }

        }

        public void GoNext()
        {
            // Opens the mission whose enum value is one above the current one; OpenMission closes
            // the current mission first.
            MissionName nowMission = (MissionName)(MissionManager.Instance.m_MissionNow.m_MissionName + 1);
            MissionManager.Instance.OpenMission(nowMission);
        }

        public void BackToStart()
        {
            // Remembers the current mission's enum value, clamped to the number of missions (e.g.
            // with 5 values, a value of 7 becomes 5), and passes it to the start window after the
            // mission is destroyed.
            BackMission = (int)MissionManager.Instance.m_MissionNow.m_MissionName;
            if (BackMission >= m_MaxMissionIndex)
            {
                BackMission = m_MaxMissionIndex;
            }
            // The mission must be read before this call, because CloseMissionNow sets m_MissionNow
            // to null.
            MissionManager.Instance.CloseMissionNow();
            WindowManager.Instance.CloseWindow(WindowName.Window_Bag);
            WindowManager.Instance.OpenWindow<Window_Start>(WindowName.Window_Start).RefreshMissionInfo(BackMission);
        }



        #region 屏幕切出屏保广告
        private void OnApplicationPause(bool value)
        {
            // true means the app is going to the background; false means it has come back.
            if (value)
            {
                #region 游戏里
                // While the start, result, pause or already-bought tip window is showing, leaving
                // the app does nothing.
                Window_Start window_Start = WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start);
                if (window_Start != null && window_Start.gameObject.activeInHierarchy)
                {
                    return;
                }
                Window_Result window_Result = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
                if (window_Result != null && window_Result.gameObject.activeInHierarchy)
                {
                    return;
                }
                Window_Pause window_Pause = WindowManager.Instance.GetWindow<Window_Pause>(WindowName.Window_Pause);
                if (window_Pause != null && window_Pause.gameObject.activeInHierarchy)
                {
                    return;
                }
                Window_AlreadyBuyTip window_AlreadyBuyTip = WindowManager.Instance.GetWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
                if (window_AlreadyBuyTip != null && window_AlreadyBuyTip.gameObject.activeInHierarchy)
                {
                    return;
                }

                #endregion

                if (AdManager.Instance != null)
                {
                    // On the two platform values checked here, time freezes only during a level;
                    // on all others AdManager.CanShowPause decides, and nothing happens without an
                    // AdManager instance.
                    if (GameDataManager.m_Platform == GamePlatform.Oppo || GameDataManager.m_Platform == GamePlatform.Vivo)
                    {
                        if (GameDataManager.IsInGame)
                        {
                            // GamePause(0) sets the time scale to 0 and keeps the sound setting as
                            // it is.
                            GameDataManager.GamePause(0);
                        }
                    }
                    else
                    {
                        if (AdManager.Instance.CanShowPause())
                        {
                            GameDataManager.GamePause(0);
                        }
                    }
                }
            }
            else
            {
                #region 游戏里
                // The same four windows block the return handling, so a pause window that is
                // already showing is not opened again.
                Window_Start window_Start = WindowManager.Instance.GetWindow<Window_Start>(WindowName.Window_Start);
                if (window_Start != null && window_Start.gameObject.activeInHierarchy)
                {
                    return;
                }
                Window_Result window_Result = WindowManager.Instance.GetWindow<Window_Result>(WindowName.Window_Result);
                if (window_Result != null && window_Result.gameObject.activeInHierarchy)
                {
                    return;
                }
                Window_Pause window_Pause = WindowManager.Instance.GetWindow<Window_Pause>(WindowName.Window_Pause);
                if (window_Pause != null && window_Pause.gameObject.activeInHierarchy)
                {
                    return;
                }
                Window_AlreadyBuyTip window_AlreadyBuyTip = WindowManager.Instance.GetWindow<Window_AlreadyBuyTip>(WindowName.Window_AlreadyBuyTip);
                if (window_AlreadyBuyTip != null && window_AlreadyBuyTip.gameObject.activeInHierarchy)
                {
                    return;
                }
                #endregion

                if (AdManager.Instance != null)
                {
                    // Returning to the app opens the pause window under the same platform rules
                    // that froze time when it left.
                    if (GameDataManager.m_Platform == GamePlatform.Vivo || GameDataManager.m_Platform == GamePlatform.Oppo)
                    {
                        if (GameDataManager.IsInGame)
                        {
                            WindowManager.Instance.OpenWindow<Window_Pause>(WindowName.Window_Pause);
                        }
                    }
                    else
                    {
                        if (AdManager.Instance.CanShowPause())
                        {
                            WindowManager.Instance.OpenWindow<Window_Pause>(WindowName.Window_Pause);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns true when P_SDK.Tools reports that the install fails its check: on Android
        /// against the listed package names and the expected signing hash, on iOS against the team
        /// ID list; any other platform returns false.
        /// </summary>
        public bool CheckOriginal()
        {
            bool isBreak = false;

            if (Application.platform == RuntimePlatform.Android)
            {
                //安卓
                List<string> packageNames = new List<string>();
                packageNames.Add("com.norvario.savewife.play");

                //nearme
                packageNames.Add("com.dalrolio.savewife.nearme.gamecenter");

                //vivo
                packageNames.Add("com.dalrolio.savewife.vivo");

                string Hash256 = "FF2EA829E5A1A8760CC6EAA192AE2A608279F263";
                isBreak = P_SDK.Tools.IsBreak_Android(packageNames, Hash256);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                //Ios
                List<string> packageNames = new List<string>();
                packageNames.Add("YOUR_APPLE_TEAM_ID");

                isBreak = P_SDK.Tools.IsBreak_IOS(packageNames);
            }

            if (isBreak)
            {
                Debug.Log("-破解-");
                return true;
            }
            else
            {
                Debug.Log("-正版-");
                return false;
            }
        }


        /// <summary>
        /// Four platform values open their own page; all others open AppConst.LikeUrl.
        /// </summary>
        public void BtnLike()
        {
            if (GameDataManager.m_Platform == GamePlatform.P3839)
            {
                Application.OpenURL("https://www.3839.com/a/000000.htm");
                return;
            }
            else if (GameDataManager.m_Platform == GamePlatform.TapTap)
            {
                Application.OpenURL(AppConst.LikeTapUrl);
                return;
            }
            else if (GameDataManager.m_Platform == GamePlatform.MaoZhua)
            {
                Application.OpenURL("http://www.norvario.example");
                return;
            }
            else if (GameDataManager.m_Platform == GamePlatform.P360GameHall)
            {
                Application.OpenURL("http://www.norvario.example");
                return;
            }
            Application.OpenURL(AppConst.LikeUrl);
        }

        public void BtnMoreGame()
        {
            // Two platform values open a web page; all others show the more-games window instead.
            if (GameDataManager.m_Platform == GamePlatform.MaoZhua)
            {
                Application.OpenURL("http://www.norvario.example");
                return;
            }
            else if (GameDataManager.m_Platform == GamePlatform.P360GameHall)
            {
                Application.OpenURL("http://www.norvario.example");
                return;
            }
            WindowManager.Instance.OpenWindow<Window_MoreGame>(WindowName.Window_MoreGame);
        }
        public void BtnTapTap()
        {
            // Only two platform values have a page; on any other platform this button does
            // nothing.
            if (GameDataManager.m_Platform == GamePlatform.TapTap)
            {
                Application.OpenURL("https://www.taptap.com/developer/00000");
                return;
            }
            else if (GameDataManager.m_Platform == GamePlatform.P3839)
            {
                Application.OpenURL("https://www.3839.com/cp/00000000.html");
                return;
            }
        }
        public void BtnWeiBo()
        {
            Application.OpenURL("https://weibo.com/0000000000/");
        }
    }

}
