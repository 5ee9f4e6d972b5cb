/*
 * Pushes the current external-source values to the broadcasting channel and logs them. It is
 * enabled only while a broadcast is active.
 */
namespace pecastarter.viewmodel.command
{
    class UpdateCommand : ChannelManageCommandFrame
    {
        public UpdateCommand(BroadcastViewModel viewModel, model.PeercastModel peercastModel, model.LogModel logModel) : base(viewModel, peercastModel, logModel)
        {
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel.isBroadcast;
        }

        /// <summary>
        /// 外部ソースの現在の情報でチャンネル情報を更新し、ログに書く
        /// </summary>
        public override void Execute(object parameter)
        {
            ExternalSourceViewModel source = viewModel.externalSourceViewModel;
            // The channel is identified by name, and the contact box is sent as the url parameter.
            peercastModel.setMeta(source.name, source.description, source.genre, source.contact, source.comment);
            // A row is written only if BroadcastCommand started the log, since write ignores calls
            // otherwise.
            logModel.write(logDto);
        }
    }
}
