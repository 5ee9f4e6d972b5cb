/*
 * Fetches the channels PeerCast is relaying into the view model's broadcastChannels; the import
 * button then asks the user which channel to take over.
 */
using System.Linq;
using pecastarter.dxo;

namespace pecastarter.viewmodel.command
{
    class ImportCommand : ChannelManageCommandFrame
    {
        public ImportCommand(BroadcastViewModel viewModel, model.PeercastModel peercastModel, model.LogModel logModel) : base(viewModel, peercastModel, logModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return !viewModel.isBroadcast;
        }

        /// <summary>
        /// PeerCastが配信中のチャンネルを取得する。どれを取り込むかはビューが尋ねる
        /// </summary>
        public override void Execute(object parameter)
        {
            // This runs on the BackgroundWorker thread and replaces the list rather than changing
            // it in place.
            viewModel.broadcastChannels = peercastModel.getChannelList().broadcastChannelList.Select(ChannelDxo.toDto).ToList();
        }
    }
}
