/*
 * Declares the enums whose member names double as resource names. Bundle files, window prefabs and
 * sound clips are looked up by calling ToString on a member, so renaming a member breaks that
 * lookup.
 */
namespace ShopOL
{
    /// <summary>
    /// AB包名，与StreamingAssets下的包目录同名
    /// </summary>
    public enum AssetBundleNames
    {
        shoponlinegamedatas,
        shoponlinetextures,
        shoponlineprefabs,
    }

    /// <summary>
    /// 窗口名，与窗口预制体同名
    /// </summary>
    public enum WindowName
    {
        /// <summary>
        /// WindowManager instantiates the prefab with exactly this name from shoponlineprefabs.
        /// </summary>
        Window_Start,
        Window_Bag,
        Window_Result,
        Window_Pause,
        Window_AlreadyBuyTip,
        Window_MoreGame,
        Window_Store,
        Window_CW,
        Window_Collect,
        Window_Setting,
        Window_PhotoAlbum,
    }

    /// <summary>
    /// 关卡名，与关卡预制体同名
    /// </summary>
    public enum MissionName
    {
        /// <summary>
        /// Window_Start casts a zero-based index to this enum, so 0 is Mission1 and 29 is
        /// Mission30; the order must not change.
        /// </summary>
        Mission1, Mission2, Mission3, Mission4, Mission5, Mission6, Mission7, Mission8, Mission9, Mission10,
        Mission11, Mission12, Mission13, Mission14, Mission15, Mission16, Mission17, Mission18, Mission19, Mission20,
        Mission21, Mission22, Mission23, Mission24, Mission25, Mission26, Mission27, Mission28, Mission29, Mission30,
    }

    /// <summary>
    /// 包体渠道
    /// </summary>
    public enum GamePlatform
    {
        Vivo,
        Oppo,
        TapTap,
        Google,
        MaoZhua,
        P233,
        P3839,
        P360GameHall,
        Ios,
    }

    /// <summary>
    /// 道具类型
    /// </summary>
    public enum ItemType
    {
        Normal,
        Special,
    }

    /// <summary>
    /// 音效名，与音效资源同名
    /// </summary>
    public enum SoundName
    {
        /// <summary>
        /// SoundManager loads clips with these names from shoponlinegamedatas.
        /// </summary>
        common_button,
        common_success,
        common_failed,
        Bgm_Normal,
    }

    /// <summary>
    /// 序列帧播放方式
    /// </summary>
    public enum PlayFrameType
    {
        Forward,
        PingPong,
    }

    /// <summary>
    /// 序列帧播放结束后的处理
    /// </summary>
    public enum PlayFrameEndType
    {
        Disable,
        Destroy,
        InVisable,
    }
}
