/*
 * Exposes the resource bundle version as one read-only static string.
 */
namespace ShopOL
{
    /// <summary>
    /// 当前资源版本
    /// </summary>
    public static class CurrentBundleVersion
    {
        public static readonly string version = "1.0.0";
    }
}
