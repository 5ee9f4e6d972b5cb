/*
 * Holds the main window's shared broadcast state: the relay id, whether a broadcast is active, the
 * countdown, the yellow pages, and the imported channels. The constructor creates one
 * PeercastModel and one LogModel and hands them to all five commands. This lets state started by
 * one command, such as the log file from BroadcastCommand, be seen by UpdateCommand and
 * StopCommand. The commands read and change this object's fields, and the view refreshes buttons
 * from their CanExecute.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using pecastarter.common;
using pecastarter.dto;
using pecastarter.model;
using pecastarter.viewmodel.command;

namespace pecastarter.viewmodel
{
    /// <summary>
    /// メインウィンドウのビューモデル。配信しているリレーとそれを操作するコマンド
    /// </summary>
    public class BroadcastViewModel
    {
        public string id { get; set; } = "";
        public bool isBroadcast { get; set; }

        /// <summary>
        /// 切断までの残り秒数。カウントダウンしていないときは-1
        /// </summary>
        public int countOfStop { get; set; } = -1;

        public ExternalSourceViewModel externalSourceViewModel { get; private set; }
        public SettingsViewModel settingsViewModel { get; private set; }

        /// <summary>
        /// 選べるYPと選んだYP。最初は先頭を選ぶ
        /// </summary>
        public List<YellowPages> yellowPages { get; private set; }
        public YellowPages yellowPage { get; set; }

        /// <summary>
        /// 取り込みで取得した、PeerCastが配信中のチャンネル
        /// </summary>
        public List<ChannelDto> broadcastChannels { get; set; } = new List<ChannelDto>();

        public ICommand broadcastCommand { get; private set; }
        public ICommand updateCommand { get; private set; }
        public ICommand stopCommand { get; private set; }
        public ICommand importCommand { get; private set; }
        public ICommand visitYellowPagesCommand { get; private set; }

        public BroadcastViewModel(ExternalSourceViewModel externalSourceViewModel, SettingsViewModel settingsViewModel)
        {
            this.externalSourceViewModel = externalSourceViewModel;
            this.settingsViewModel = settingsViewModel;
            // This throws if the folder is missing or a definition file is malformed, which stops
            // the window from being built.
            yellowPages = YellowPages.load(YellowPagesDefine.YELLOW_PAGES_SITES_PATH);
            // This is null when the folder holds no .txt files. BroadcastCommand then skips
            // setting a yellow page, and VisitYellowPagesCommand stays disabled.
            yellowPage = yellowPages.FirstOrDefault();

            PeercastModel peercastModel = new PeercastModel();
            LogModel logModel = new LogModel();
            broadcastCommand = new BroadcastCommand(this, peercastModel, logModel);
            updateCommand = new UpdateCommand(this, peercastModel, logModel);
            stopCommand = new StopCommand(this, peercastModel, logModel);
            importCommand = new ImportCommand(this, peercastModel, logModel);
            visitYellowPagesCommand = new VisitYellowPagesCommand(this, peercastModel, logModel);
        }

        /// <summary>
        /// 取り込んだチャンネルを外部ソースに入れ、更新と切断の対象にする。ソースのURLはそのまま
        /// </summary>
        public void import(ChannelDto channel)
        {
            externalSourceViewModel.name = channel.name;
            externalSourceViewModel.genre = channel.genre;
            externalSourceViewModel.description = channel.desc;
            // The channel's url field goes into the contact box, and UpdateCommand later sends
            // contact back as setMeta's url.
            externalSourceViewModel.contact = channel.url;
            externalSourceViewModel.comment = channel.comment;
            externalSourceViewModel.type = channel.type;
            id = channel.id;
            // Import does not call LogModel.start, so LogModel.write ignores updates made to an
            // imported channel.
            isBroadcast = true;
        }
    }
}
