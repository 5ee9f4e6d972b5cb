// Stand-in for the CreteLib HTML parser (not served by any registry): only what HtmlManager
// calls, handing the parsing on to HtmlAgilityPack.
using System.Collections.Generic;
using System.Linq;

namespace CreteLib
{
    public class HtmlDocument
    {
        private readonly HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();

        public void LoadHtml(string html)
        {
            document.LoadHtml(html);
        }

        /// <summary>
        /// The elements of that tag name in document order.
        /// </summary>
        public IList<HtmlNode> GetNodesByTagName(string tagName)
        {
            return document.DocumentNode.Descendants(tagName.ToLowerInvariant()).Select(node => new HtmlNode(node)).ToList();
        }
    }
}
