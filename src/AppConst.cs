/*
 * Holds two store-page web addresses as compile-time string constants.
 */
namespace ShopOL
{
    /// <summary>
    /// 常量
    /// </summary>
    public static class AppConst
    {
        //商店评价页
        public const string LikeUrl = "http://www.norvario.example";

        public const string LikeTapUrl = "https://www.taptap.com/app/00000";
    }
}
