/*
 * Carries a channel's text fields and its track details as plain mutable properties. Both
 * constructors set every string to empty rather than null, and the outer one always creates a
 * track object. Readers can use any value without null checks unless a setter later assigns null.
 */
using System.Linq;
using System.Text;

namespace pecastarter.dto
{
    public class ChannelDto
    {
        public string name { get; set; }
        public string id { get; set; }
        public string type { get; set; }
        public string genre { get; set; }
        public string desc { get; set; }
        public string url { get; set; }
        public string comment { get; set; }

        /// <summary>
        /// 曲情報
        /// </summary>
        public TrackDto track { get; set; }

        /// <summary>
        /// トラック情報
        /// </summary>
        public class TrackDto
        {
            public string title { get; set; }
            public string artist { get; set; }
            public string album { get; set; }
            public string genre { get; set; }
            public string contact { get; set; }

            public TrackDto()
            {
                title = "";
                artist = "";
                album = "";
                genre = "";
                contact = "";
            }
        }

        public ChannelDto()
        {
            name = "";
            id = "";
            type = "";
            genre = "";
            desc = "";
            url = "";
            comment = "";
            track = new TrackDto();
        }

        /// <summary>
        /// Formats as the name followed by the id in parentheses. For example, name "Test" and id
        /// "AB12" give "Test (AB12)", while a freshly constructed object gives " ()".
        /// </summary>
        public override string ToString()
        {
            return new StringBuilder(name).Append(" (").Append(id).Append(')').ToString();
        }
    }
}
