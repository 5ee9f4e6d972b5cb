/*
 * Drives a PeerCast server through plain HTTP GET requests to the address in the settings. Each
 * command builds an /admin?cmd=... query in admin and passes it to get. Only getChannelList and
 * setYellowPage use the response body. Calls are synchronous and throw WebException on network or
 * HTTP errors. The BackgroundWorker in CommandButtonBase shows these errors in the status text.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Linq;
using pecastarter.model.peercast;

namespace pecastarter.model
{
    /// <summary>
    /// PeerCastのHTTPインターフェースを呼び出す
    /// </summary>
    public class PeercastModel
    {
        /// <summary>
        /// 外部ソースからリレーを作成する。作成したリレーはキープが有効になる
        /// </summary>
        public void fetch(string url, string name, string desc, string genre, string contact, string type)
        {
            // Parameters alternate between name and value, and the pairs go into the query in this
            // order.
            admin("fetch", "url", url, "name", name, "desc", desc, "genre", genre, "contact", contact, "type", type);
        }

        /// <summary>
        /// キープを切り替える。fetchで作成したリレーでは無効になる
        /// </summary>
        public void disableKeep(string id)
        {
            admin("keep", "id", id);
        }

        public void stop(string id)
        {
            admin("stop", "id", id);
        }

        /// <summary>
        /// 配信中のチャンネルnameの情報を更新する
        /// </summary>
        public void setMeta(string name, string desc, string genre, string url, string comment)
        {
            // The five t_ track fields are always sent with empty values.
            admin("setmeta", "name", name, "desc", desc, "genre", genre, "url", url, "comment", comment,
                "t_contact", "", "t_title", "", "t_artist", "", "t_album", "", "t_genre", "");
        }

        /// <summary>
        /// リレーしているチャンネルの一覧
        /// </summary>
        public ChannelList getChannelList()
        {
            // Element returns null when the XML has no channels_relayed child, and that null is
            // passed to ChannelList as is.
            return new ChannelList(XElement.Parse(admin("viewxml")).Element("channels_relayed"));
        }

        /// <summary>
        /// 掲載するYPのアドレスを変更する。既にそのアドレスのときは何もしない
        /// </summary>
        public void setYellowPage(string address)
        {
            // A null result from HtmlManager skips the second request. Otherwise the returned
            // settings URI is requested to apply the new address.
            string uri = new HtmlManager().getSettingsUriWithNewYellowPageUrl(get("/html/ja/settings.html"), address);
            if (uri != null)
            {
                get(uri);
            }
        }

        /// <summary>
        /// /adminにcmdと名前、値の組を送る。値はURLエンコードする
        /// </summary>
        private string admin(string cmd, params string[] parameters)
        {
            StringBuilder query = new StringBuilder("/admin?cmd=").Append(cmd);
            // For example, admin("stop", "id", "a b") builds "/admin?cmd=stop&id=a%20b". Only
            // values are escaped; names are appended as given.
            for (int i = 0; i < parameters.Length; i += 2)
            {
                query.Append('&').Append(parameters[i]).Append('=').Append(Uri.EscapeDataString(parameters[i + 1]));
            }
            return get(query.ToString());
        }

        /// <summary>
        /// リダイレクトには従わず、その応答の本文を返す
        /// </summary>
        private string get(string path)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + Properties.Settings.Default.Settings_serverAddress + path);
            // Redirects are not followed, so a redirecting command returns the body of the
            // redirect response itself.
            request.AllowAutoRedirect = false;
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // The body is always decoded as UTF-8, whatever charset the response declares.
                return reader.ReadToEnd();
            }
        }
    }
}
