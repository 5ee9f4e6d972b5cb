/*
 * Shares string constants: a path named for yellow pages sites, and four short labels: hidden,
 * text, check and combo.
 */
namespace pecastarter.common
{
    public static class YellowPagesDefine
    {
        public const string YELLOW_PAGES_SITES_PATH = "yellowpages";
        public const string HIDDEN = "hidden";
        public const string TEXT = "text";
        public const string CHECK = "check";
        public const string COMBO = "combo";
    }
}
