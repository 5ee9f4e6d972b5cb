/*
 * Checks that HtmlManager turns the PeerCast settings form into the query a browser would submit
 * with the yellow page address replaced, and gives null when the address is already the same.
 */
using pecastarter.model.peercast;
using Xunit;

namespace pecastarter
{
    public class HtmlManagerTest
    {
        private const string FORM = "<html><body><form action=\"/admin\" method=\"get\">"
            + "<input type=\"hidden\" name=\"cmd\" value=\"apply\"><table>"
            + "<tr><td><input name=\"yp\" value=\"pcp://old/\"></td></tr>"
            + "<tr><td><input type=\"text\" name=\"serverName\" value=\"a b\"></td></tr>"
            + "<tr><td><input type=\"checkbox\" name=\"off\" value=\"1\"><input type=\"checkbox\" name=\"on\" value=\"1\" checked></td></tr>"
            + "<tr><td><select name=\"lang\"><option value=\"ja\">ja</option><option value=\"en\" selected>en</option></select></td></tr>"
            + "</table></form></body></html>";

        [Fact]
        public void givesTheFieldsABrowserWouldSubmitWithTheNewAddress()
        {
            // Fields follow form order: the hidden cmd first, the new yp unescaped, the space as
            // '+', the unchecked 'off' left out, the checked 'on' as 1 and the selected option's
            // value, each followed by '&'.
            Assert.Equal("/admin?cmd=apply&yp=pcp://new/&serverName=a+b&on=1&lang=en&",
                new HtmlManager().getSettingsUriWithNewYellowPageUrl(FORM, "pcp://new/"));
            Assert.Null(new HtmlManager().getSettingsUriWithNewYellowPageUrl(FORM, "pcp://old/"));
        }
    }
}
