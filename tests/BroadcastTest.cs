using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using pecastarter.common;
using pecastarter.model;
using pecastarter.viewmodel;
using PeercastStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pecastarter
{
    /// <summary>
    /// The main window's jobs through BroadcastViewModel's commands against the PeerCast stand-in.
    /// </summary>
    public class BroadcastTest : IDisposable
    {
        private readonly Server server;
        /// <summary>
        /// The folder is only a path here and is not created, so a test that expects no log file
        /// can check that the folder does not exist at all.
        /// </summary>
        private readonly string logFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly BroadcastViewModel vm;

        public BroadcastTest()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new Server(port);
            server.start();

            Properties.Settings.Default.Settings_serverAddress = "localhost:" + port;
            // Logging starts off so that only the log tests, which switch it on, write into
            // logFolder.
            Properties.Settings.Default.Settings_logging = false;
            Properties.Settings.Default.Settings_logPath = logFolder;
            // The source values carry markup, an ampersand, a comma and quotes so that the log
            // tests can check CSV quoting and HTML escaping on real fields.
            vm = new BroadcastViewModel(new ExternalSourceViewModel
            {
                url = "http://localhost/source.flv", name = "テスト配信", genre = "ゲーム", description = "<b>説明</b> & 概要",
                contact = "http://example.jp/bbs/", comment = "a,\"b\"", type = "FLV",
            }, new SettingsViewModel());
        }

        public void Dispose()
        {
            server.stop();
            if (Directory.Exists(logFolder))
            {
                Directory.Delete(logFolder, true);
            }
        }

        [Fact]
        public void broadcastCreatesTheRelay()
        {
            vm.broadcastCommand.Execute(null);

            Assert.True(vm.isBroadcast);
            Assert.False(vm.broadcastCommand.CanExecute(null));
            var relay = server.relays.Single();
            Assert.Equal(vm.id, relay["id"]);
            Assert.Equal(new[] { "テスト配信", "ゲーム", "<b>説明</b> & 概要", "http://example.jp/bbs/", "FLV", "1" },
                new[] { relay["name"], relay["genre"], relay["desc"], relay["url"], relay["type"], relay["keep"] });
        }

        [Fact]
        public void broadcastWhoseRelayDoesNotAppearStaysNotBroadcasting()
        {
            vm.externalSourceViewModel.url = "";
            vm.broadcastCommand.Execute(null);

            Assert.False(vm.isBroadcast);
            Assert.Equal("", vm.id);
        }

        [Fact]
        public void updateSendsTheNewInfo()
        {
            vm.broadcastCommand.Execute(null);
            vm.externalSourceViewModel.genre = "雑談";
            vm.externalSourceViewModel.description = "新しい説明";
            vm.externalSourceViewModel.comment = "更新";
            vm.updateCommand.Execute(null);

            var relay = server.relays.Single();
            Assert.Equal(new[] { "雑談", "新しい説明", "更新", "http://example.jp/bbs/" },
                new[] { relay["genre"], relay["desc"], relay["comment"], relay["url"] });
        }

        [Fact]
        public void stopRemovesTheRelay()
        {
            vm.broadcastCommand.Execute(null);
            vm.stopCommand.Execute(null);

            Assert.Empty(server.relays);
            Assert.False(vm.isBroadcast);
            Assert.False(vm.stopCommand.CanExecute(null));
        }

        [Fact]
        public void importTakesOverTheBroadcastingRelay()
        {
            new PeercastModel().fetch("http://localhost/other.wmv", "他の配信", "説明", "音楽", "http://example.jp/", "WMV");
            string id = server.relays.Single()["id"];

            vm.importCommand.Execute(null);
            vm.import(vm.broadcastChannels.Single());

            Assert.Equal(id, vm.id);
            Assert.True(vm.isBroadcast);
            Assert.Equal(new[] { "他の配信", "音楽", "説明", "http://example.jp/", "WMV", "http://localhost/source.flv" },
                new[] { vm.externalSourceViewModel.name, vm.externalSourceViewModel.genre, vm.externalSourceViewModel.description,
                    vm.externalSourceViewModel.contact, vm.externalSourceViewModel.type, vm.externalSourceViewModel.url });
            // Stopping removes the imported relay, which shows that the view model now addresses
            // it by the adopted id.
            vm.stopCommand.Execute(null);
            Assert.Empty(server.relays);
        }

        [Fact]
        public void importWithNothingBroadcastingLeavesTheViewModel()
        {
            // An empty url gives this relay status ERROR, so import is expected to list nothing
            // and leave the view model's fields as they were.
            new PeercastModel().fetch("", "エラーの配信", "", "", "", "WMV");

            vm.importCommand.Execute(null);

            Assert.Empty(vm.broadcastChannels);
            Assert.False(vm.isBroadcast);
            Assert.Equal("テスト配信", vm.externalSourceViewModel.name);
        }

        [Fact]
        public void broadcastAnnouncesToTheChosenYellowPages()
        {
            server.settings["serverName"] = "my server";
            server.settings["lang"] = "en";

            vm.broadcastCommand.Execute(null);

            Assert.Equal(vm.yellowPage.address, server.settings["yp"]);
            Assert.Equal(new[] { "my server", "1", "en" }, new[] { server.settings["serverName"], server.settings["autoServe"], server.settings["lang"] });
        }

        [Fact]
        public void logWritesCsvEntriesInOrder()
        {
            // The expected CSV has a header and one row each for broadcast and update but none for
            // stop; fields holding a comma, quote or newline are quoted with doubled quotes, and
            // rows end in CRLF.
            Properties.Settings.Default.Settings_logging = true;
            Properties.Settings.Default.Settings_logOutputBy = OutputType.CSV;

            vm.broadcastCommand.Execute(null);
            vm.externalSourceViewModel.comment = "二行\n目";
            vm.updateCommand.Execute(null);
            vm.stopCommand.Execute(null);

            string text = File.ReadAllText(Directory.GetFiles(logFolder, "*.csv").Single());
            Assert.Matches("^時刻,ジャンル,詳細,コメント\r\n"
                + "[0-9/: ]+,ゲーム,<b>説明</b> & 概要,\"a,\"\"b\"\"\"\r\n"
                + "[0-9/: ]+,ゲーム,<b>説明</b> & 概要,\"二行\n目\"\r\n$", text);
        }

        [Fact]
        public void logWritesACompleteHtmlPage()
        {
            Properties.Settings.Default.Settings_logging = true;
            Properties.Settings.Default.Settings_logOutputBy = OutputType.HTML;

            vm.broadcastCommand.Execute(null);
            vm.stopCommand.Execute(null);

            string text = File.ReadAllText(Directory.GetFiles(logFolder, "*.html").Single());
            Assert.StartsWith("<!DOCTYPE html>", text);
            Assert.EndsWith("</td></tr>\r\n</table></body></html>\r\n", text);
            // No raw "<b>" means the description's markup is escaped, and decoding the page must
            // give back the original cells.
            Assert.DoesNotContain("<b>", text);
            Assert.Contains("<td>ゲーム</td><td><b>説明</b> & 概要</td><td>a,\"b\"</td>", WebUtility.HtmlDecode(text));
        }

        [Fact]
        public void logOffWritesNoFile()
        {
            vm.broadcastCommand.Execute(null);
            vm.updateCommand.Execute(null);
            vm.stopCommand.Execute(null);

            // With logging off nothing is written, not even the folder.
            Assert.False(Directory.Exists(logFolder));
        }
    }
}
