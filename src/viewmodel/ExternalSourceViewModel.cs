/*
 * Holds the external-source page's values as plain properties that raise no change notification,
 * so code that sets them must call the page's updateTarget to refresh the controls.
 */
namespace pecastarter.viewmodel
{
    /// <summary>
    /// 外部ソースのページのビューモデル。値を変えたときはページのupdateTarget()で表示に反映する
    /// </summary>
    public class ExternalSourceViewModel
    {
        public string url { get; set; } = "";
        public string name { get; set; } = "";
        public string genre { get; set; } = "";
        public string description { get; set; } = "";
        public string contact { get; set; } = "";
        public string comment { get; set; } = "";
        public string type { get; set; } = "";
    }
}
