/*
 * Writes one broadcast's log to a new timestamped CSV or HTML file. start creates the file and
 * writes a header, write appends a row per update, and stop appends the HTML closing tags.
 * isBroadcast gates write, so rows sent before start or after stop are dropped. path and isHtml
 * are fixed in start and reused by later calls. Each append opens and closes the file, so no
 * handle stays open between calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using pecastarter.common;
using pecastarter.dto;
using pecastarter.dxo;
using pecastarter.entity;

namespace pecastarter.model
{
    /// <summary>
    /// 配信のログをCSVまたはHTMLのファイルに書く
    /// </summary>
    public class LogModel
    {
        private string path;
        private bool isHtml;

        /// <summary>
        /// startからstopまでtrue。ログを出力しない設定のときはfalseのまま
        /// </summary>
        public bool isBroadcast { get; private set; }

        /// <summary>
        /// 開始時刻の名前で新しいログファイルを作り、最初の1件を書く
        /// </summary>
        public void start(LogDto dto)
        {
            if (!Properties.Settings.Default.Settings_logging)
            {
                return;
            }

            string folder = Properties.Settings.Default.Settings_logPath;
            // An empty setting (the default) means the fixed LogDefine.LOG_PATH folder.
            // CreateDirectory does nothing if the folder already exists.
            if (folder == "")
            {
                folder = LogDefine.LOG_PATH;
            }
            Directory.CreateDirectory(folder);

            isHtml = Properties.Settings.Default.Settings_logOutputBy == OutputType.HTML;
            // The name uses the yyyyMMdd_HHmmss form, so two starts within the same second append
            // to the same file.
            path = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd_HHmmss") + (isHtml ? ".html" : ".csv"));
            append(isHtml
                ? "<!DOCTYPE html>\r\n<html><head><meta charset=\"utf-8\"><title>配信ログ</title></head><body><table>\r\n"
                    + "<tr><th>時刻</th><th>ジャンル</th><th>詳細</th><th>コメント</th></tr>\r\n"
                : "時刻,ジャンル,詳細,コメント\r\n");
            // This must be set before write, because write returns without doing anything while
            // isBroadcast is false.
            isBroadcast = true;
            write(dto);
        }

        /// <summary>
        /// 1件書く。開始していないときは何もしない
        /// </summary>
        public void write(LogDto dto)
        {
            if (!isBroadcast)
            {
                return;
            }

            Log log = LogDxo.toEntity(dto);
            // The field order matches the header columns: time, genre, description, comment.
            string[] fields = { log.time.ToString("yyyy/MM/dd HH:mm:ss"), log.genre, log.description, log.comment };
            append(isHtml
                ? "<tr><td>" + string.Join("</td><td>", fields.Select(WebUtility.HtmlEncode)) + "</td></tr>\r\n"
                : string.Join(",", fields.Select(toCsvField)) + "\r\n");
        }

        /// <summary>
        /// HTMLはページを閉じて終わる
        /// </summary>
        public void stop()
        {
            // CSV has no footer, so only HTML needs closing tags. isBroadcast is cleared in either
            // case.
            if (isHtml)
            {
                append("</table></body></html>\r\n");
            }
            isBroadcast = false;
        }

        /// <summary>
        /// カンマ、引用符、改行を含むときは引用符で囲む
        /// </summary>
        private static string toCsvField(string field)
        {
            // A field such as a,b becomes "a,b" wrapped in quotes, and say "hi" becomes "say
            // ""hi""" with each inner quote doubled. Plain text is returned unchanged.
            if (field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return field;
            }
            return "\"" + field.Replace("\"", "\"\"") + "\"";
        }

        private void append(string text)
        {
            // AppendAllText creates the file when it does not exist yet, so the header in start
            // makes the first write.
            File.AppendAllText(path, text, Encoding.UTF8);
        }
    }
}
