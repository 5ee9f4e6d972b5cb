/*
 * Holds one shared constant, the relative path string "logs".
 */
namespace pecastarter.common
{
    class LogDefine
    {
        public const string LOG_PATH = "logs";
    }
}
