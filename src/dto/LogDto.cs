/*
 * Carries the genre, description and comment of one log row; LogDxo converts it into a Log entity.
 */
namespace pecastarter.dto
{
    /// <summary>
    /// ログに書くチャンネル情報
    /// </summary>
    public class LogDto
    {
        public string genre { get; set; }
        public string description { get; set; }
        public string comment { get; set; }
    }
}
