/*
 * Stops the current broadcast, and is allowed only while the view model's isBroadcast is true. It
 * disables keep for the view model's channel id, stops that channel, clears isBroadcast, and calls
 * the log model's stop only when the log model's isBroadcast is set.
 */
namespace pecastarter.viewmodel.command
{
    class StopCommand : ChannelManageCommandFrame
    {
        public StopCommand(BroadcastViewModel viewModel, model.PeercastModel peercastModel, model.LogModel logModel) : base(viewModel, peercastModel, logModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            if (!viewModel.isBroadcast)
            {
                return false;
            }

            return true;
        }

        public override void Execute(object parameter)
        {
            // Keep is disabled before stop is called, both on the same id.
            peercastModel.disableKeep(viewModel.id);
            peercastModel.stop(viewModel.id);

            viewModel.isBroadcast = false;
            if (logModel.isBroadcast)
            {
                logModel.stop();
            }
        }
    }
}
