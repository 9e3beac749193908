/*
 * Starts the TalkingData analytics SDK once the network is reachable and reports account level,
 * mission begin, success and failure, and ad rewards to it. Init does nothing when
 * GameDataManager.IsWhiteBag is set. Otherwise it starts at once if the device is reachable, or
 * sets a timer that FixedUpdate uses to poll reachability every three seconds until the start
 * happens. The static IsStartTalking flag records the start; SetLevel and the static report
 * methods check it and report nothing before then.
 */
using System.Collections.Generic;
using UnityEngine;
namespace ShopOL
{
    public class StartTalkingData : MonoBehaviour
    {

        bool isTimer;
        bool IsHaveNetWork = false;
        /// <summary>
        /// 是否开启talkingdata
        /// </summary>
        static bool IsStartTalking = false;
        float nextCheckTime;
        private string Plaform;

        private static StartTalkingData m_Instance;
        public static StartTalkingData Instance
            {
                get
                {
                    if (m_Instance == null)
                    {
                    
                        // Reading Instance adds the component to GameManager's object the first
                        // time, so the Instance != null checks below also create the component
                        // when none exists yet.
                        m_Instance = GameManager.Instance.gameObject.AddComponent<StartTalkingData>();
                    }
                    return m_Instance;
                }
            }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {

            if (Instance == null)
            {
                return;
            }
            if (GameDataManager.IsWhiteBag)
            {
                return;
            }
            Debug.Log("   统计初始化   ");
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // With no network, 3 acts as the first poll time, so the first poll comes at the
                // first FixedUpdate after three seconds of game time.
                nextCheckTime = 3f;
                isTimer = true;
            }
            else
            {
                IsHaveNetWork = true;
                CheckNetWorkStartTalkingData();
            }

            
        }

        void FixedUpdate()
        {


            // nextCheckTime holds an absolute time; once passed it is set to 0, which is the signal
            // to poll.
            if (nextCheckTime - Time.time < 0)
            {
                nextCheckTime = 0;
            }
            if (nextCheckTime == 0 && isTimer == true)
            {

                HaveNetWork();
                // Stored as an absolute time, so polls repeat every three seconds until
                // CheckNetWorkStartTalkingData clears isTimer.
                nextCheckTime = Time.time + 3;
            }
            


        }
        /// <summary>
        /// 开始检测是否有网络并为我们的数据平台SDK的运行提供网络环境//每3秒检查网络
        /// </summary>
        void HaveNetWork()
        {
                        
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                IsHaveNetWork = false;
                return;
            }
            else
            {
                IsHaveNetWork = true;
                CheckNetWorkStartTalkingData();
            }

        }

        void CheckNetWorkStartTalkingData()
        {
            // IsStartTalking is static, so a second component or a repeated Init cannot start the
            // SDK twice.
            if (IsHaveNetWork && IsStartTalking==false)
            {
                OnStartTalkingData();
                isTimer = false;
                IsStartTalking = true;
            }
        }

        /// <summary>
        ///  开始启动TalkingData
        /// </summary>
        void OnStartTalkingData()
        {
            // Maps the platform enum to the channel name passed to the SDK; a platform not listed
            // leaves Plaform as it was, which is null on a fresh component.
            if (GameDataManager.m_Platform == GamePlatform.TapTap)
            {
                Plaform = "TapTap";
            }
            else if (GameDataManager.m_Platform == GamePlatform.Google)
            {
                Plaform = "Google";
            }
            else if (GameDataManager.m_Platform == GamePlatform.MaoZhua)
            {
                Plaform = "MaoZhua";
            }
            else if (GameDataManager.m_Platform == GamePlatform.P233)
            {
                Plaform = "233";
            }
            else if (GameDataManager.m_Platform == GamePlatform.P3839)
            {
                Plaform = "3839";
            }
            else if (GameDataManager.m_Platform == GamePlatform.P360GameHall)
            {
                Plaform = "360GameHall";
            }
            else if (GameDataManager.m_Platform == GamePlatform.Oppo)
            {
                Plaform = "Oppo";
            }
            else if (GameDataManager.m_Platform == GamePlatform.Vivo)
            {
                Plaform = "Vivo";
            }


            Debug.Log(" 渠道 "+ Plaform);
            TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", Plaform);
            // SetAccount runs right after OnStart and before IsStartTalking is set, so the
            // anonymous account, keyed by the device ID, exists before any report method can run.
            SetAccount();
        }

        /// <summary>
        /// 设置TalkingData的账户
        /// </summary>
        public void SetAccount()
        {
            Debug.Log("TalkingDataGA.GetDeviceId()"+ TalkingDataGA.GetDeviceId()+ "CurrentBundleVersion.version" + CurrentBundleVersion.version);
            TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
            account.SetAccountType(AccountType.ANONYMOUS);
            account.SetGameServer(CurrentBundleVersion.version);//此值目前代表当前的游戏热更资源版本

        }

        /// <summary>
        /// 设置玩家的等级
        /// </summary>
        public void SetLevel(int level)
        {
            if (IsStartTalking && Instance != null)
            {
                // The account is fetched again by device ID on each call before its level is set.
                TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
                account.SetAccountType(AccountType.ANONYMOUS);
                account.SetLevel(level);
            }
        }

        /// <summary>
        /// 开始关卡设置
        /// </summary>
        public static void TalkingDataBegin()
        {
            // The mission index is read before the start check, so MissionManager needs a current
            // mission even when nothing is reported.
            int MissionIndex = (int)MissionManager.Instance.m_MissionNow.m_MissionName;
            if (IsStartTalking && Instance != null)
            {
                // The reported name is a fixed prefix plus the index plus one, so mission enum
                // value 0 is reported with the suffix 1.
                TDGAMission.OnBegin("关卡" + (MissionIndex + 1));
            }
        }
        /// <summary>
        /// 关卡成功结束
        /// </summary>
        public static void TalkingDataSuccess()
        {
            int MissionIndex = (int)MissionManager.Instance.m_MissionNow.m_MissionName;
            if (IsStartTalking && Instance != null)
            {
                TDGAMission.OnCompleted("关卡" + (MissionIndex + 1));
            }
        }
        /// <summary>
        /// 关卡失败
        /// </summary>
        public static void TalkingDataFailed()
        {
            int MissionIndex = (int)MissionManager.Instance.m_MissionNow.m_MissionName;
            if (IsStartTalking && Instance != null)
            {
                TDGAMission.OnFailed("关卡" + (MissionIndex + 1), "关卡失败");
            }
        }

        /// <summary>
        /// 关卡失败失败原因+ID
        /// </summary>
        public static void TalkingDataFailed(int FailIndex)
        {
            int MissionIndex = (int)MissionManager.Instance.m_MissionNow.m_MissionName;
            if (IsStartTalking && Instance != null)
            {
                // The mission name is the same as in the other overload, and the reason is built
                // from FailIndex, e.g. 5 gives a reason ending in 5.
                TDGAMission.OnFailed("关卡" + (MissionIndex + 1), "失败ID " + FailIndex);
            }
        }


        /// <summary>
        /// 看广告
        /// </summary>
        public static void TalkingDataWatchAd(string text=null)
        {
            int MissionIndex = (int)MissionManager.Instance.m_MissionNow.m_MissionName;
            if (IsStartTalking && Instance != null)
            {
                // Each ad watch reports a reward of 1, a custom event with count 1 and an item
                // purchase named from text and the mission number; a null text concatenates as
                // empty, so mission index 2 gives just 3.
                TDGAVirtualCurrency.OnReward(1, "看广告得金币");

                Dictionary<string, object> WatchAdParam = new Dictionary<string, object>();
                WatchAdParam.Add("看广告得金币", 1);
                TalkingDataGA.OnEvent("看广告得金币", WatchAdParam);
                TDGAItem.OnPurchase(text + (MissionIndex + 1), 1, 1);
            }

        }

        /// <summary>
        /// 收集界面看广告
        /// </summary>
        public static void TalkingDataWatchAd(int CollectIndex)
        {
            if (IsStartTalking && Instance != null)
            {
                TDGAVirtualCurrency.OnReward(1, "看广告得金币");

                Dictionary<string, object> WatchAdParam = new Dictionary<string, object>();
                WatchAdParam.Add("看广告得金币", 1);
                TalkingDataGA.OnEvent("看广告得金币", WatchAdParam);
                // Sends the same three reports as the mission overload, with the item named from
                // CollectIndex instead of the mission.
                TDGAItem.OnPurchase("收集界面_ " + "收集ID "+ CollectIndex, 1, 1);
            }

        }

        /// <summary>
        /// 解锁关卡
        /// </summary>
        public static void TalkingDataUnlockMission(int Mission)
        {
            if (IsStartTalking && Instance != null)
            {
                // Unlocking a mission reports the same ad reward and event as watching an ad, with
                // the item named from Mission.
                TDGAVirtualCurrency.OnReward(1, "看广告得金币");

                Dictionary<string, object> WatchAdParam = new Dictionary<string, object>();
                WatchAdParam.Add("看广告得金币", 1);
                TalkingDataGA.OnEvent("看广告得金币", WatchAdParam);
                TDGAItem.OnPurchase("提前解锁关卡_ " + Mission, 1, 1);
            }
        }
    }
}
