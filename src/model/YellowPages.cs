/*
 * Loads yellow page definitions from the .txt files in a folder, one object per file, sorted by
 * full file path. Each line is split at its first '=', and the key and value are trimmed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace pecastarter.model
{
    /// <summary>
    /// YPの定義。フォルダのファイル1つにつき1つで、各行は「名前=値」
    /// </summary>
    public class YellowPages
    {
        public string name { get; private set; }

        /// <summary>
        /// ブラウザで開くページ(注意事項)
        /// </summary>
        public string url { get; private set; }

        /// <summary>
        /// PeerCastが掲載するアドレス
        /// </summary>
        public string address { get; private set; }

        /// <summary>
        /// フォルダの定義をファイル名順に読む
        /// </summary>
        public static List<YellowPages> load(string folder)
        {
            List<YellowPages> list = new List<YellowPages>();
            // Lines without '=' are skipped. A value keeps any later '=' signs, so "url=a=b" gives
            // the value "a=b".
            foreach (string file in Directory.GetFiles(folder, "*.txt").OrderBy(file => file))
            {
                Dictionary<string, string> values = File.ReadAllLines(file)
                    .Select(line => line.Split(new[] { '=' }, 2))
                    .Where(pair => pair.Length == 2)
                    .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());
                // A file lacking any of the keys name, url or address throws KeyNotFoundException,
                // and a key repeated in one file makes ToDictionary throw, so one bad file stops
                // the whole load.
                list.Add(new YellowPages { name = values["name"], url = values["url"], address = values["address"] });
            }
            return list;
        }
    }
}
