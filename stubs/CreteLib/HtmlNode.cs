// Stand-in for the CreteLib HTML node (not served by any registry): only what HtmlManager
// calls, wrapping an HtmlAgilityPack node.
using System.Collections.Generic;
using System.Linq;

namespace CreteLib
{
    public class HtmlNode
    {
        private readonly HtmlAgilityPack.HtmlNode node;

        public HtmlNode(HtmlAgilityPack.HtmlNode node)
        {
            this.node = node;
        }

        public string TagName
        {
            get { return node.Name; }
        }

        public IEnumerable<HtmlNode> ChildNodes
        {
            get { return node.ChildNodes.Select(child => new HtmlNode(child)); }
        }

        public IEnumerable<KeyValuePair<string, string>> Attributes
        {
            get { return node.Attributes.Select(attribute => new KeyValuePair<string, string>(attribute.Name, attribute.Value)); }
        }
    }
}
