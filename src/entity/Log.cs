/*
 * Represents one log entry; its time is set when the object is constructed, which is when LogDxo
 * converts a LogDto.
 */
using System;

namespace pecastarter.entity
{
    /// <summary>
    /// ログの1件
    /// </summary>
    public class Log
    {
        /// <summary>
        /// 記録した時刻、作られた時点
        /// </summary>
        public DateTime time { get; set; } = DateTime.Now;
        public string genre { get; set; }
        public string description { get; set; }
        public string comment { get; set; }
    }
}
