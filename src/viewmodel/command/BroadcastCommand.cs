/*
 * Starts a broadcast: it points PeerCast at the chosen yellow page, creates a relay from the
 * external source, and adopts the relay whose name matches. This is allowed only while no
 * broadcast is active.
 */
using pecastarter.model.peercast;

namespace pecastarter.viewmodel.command
{
    class BroadcastCommand : ChannelManageCommandFrame
    {
        public BroadcastCommand(BroadcastViewModel viewModel, model.PeercastModel peercastModel, model.LogModel logModel) : base(viewModel, peercastModel, logModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return !viewModel.isBroadcast;
        }

        /// <summary>
        /// 選んだYPに掲載するようにしてからリレーを作成し、同じ名前の配信中のリレーを配信の対象にする
        /// </summary>
        public override void Execute(object parameter)
        {
            ExternalSourceViewModel source = viewModel.externalSourceViewModel;
            if (viewModel.yellowPage != null)
            {
                peercastModel.setYellowPage(viewModel.yellowPage.address);
            }
            peercastModel.fetch(source.url, source.name, source.description, source.genre, source.contact, source.type);

            // The first relayed channel whose name equals the source name is taken. If none
            // matches, isBroadcast stays false and no log is started.
            foreach (Channel channel in peercastModel.getChannelList().broadcastChannelList)
            {
                if (channel.name == source.name)
                {
                    viewModel.id = channel.id;
                    viewModel.isBroadcast = true;
                    // logDto builds a new snapshot of the current source values, which become the
                    // log file's first row.
                    logModel.start(logDto);
                    return;
                }
            }
        }
    }
}
