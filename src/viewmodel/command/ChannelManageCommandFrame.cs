/*
 * Serves as the base for commands that act on the relay. Each command keeps the shared view model,
 * PeercastModel and LogModel passed to its constructor. It raises no CanExecuteChanged;
 * MainWindow.updateIsEnabledOnButtons polls CanExecute instead.
 */
using System;
using System.Windows.Input;
using pecastarter.dto;

namespace pecastarter.viewmodel.command
{
    /// <summary>
    /// リレーを操作するコマンドの基底クラス
    /// </summary>
    abstract class ChannelManageCommandFrame : ICommand
    {
        protected BroadcastViewModel viewModel;
        protected model.PeercastModel peercastModel;
        protected model.LogModel logModel;

        /// <summary>
        /// ボタンの有効状態はメインウィンドウが更新するので通知しない
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public ChannelManageCommandFrame(BroadcastViewModel viewModel, model.PeercastModel peercastModel, model.LogModel logModel)
        {
            this.viewModel = viewModel;
            this.peercastModel = peercastModel;
            this.logModel = logModel;
        }

        public abstract bool CanExecute(object parameter);

        public abstract void Execute(object parameter);

        /// <summary>
        /// ログに書く、外部ソースの現在の情報
        /// </summary>
        protected LogDto logDto
        {
            get
            {
                ExternalSourceViewModel source = viewModel.externalSourceViewModel;
                // A new snapshot is built on every access, so each log row shows the values at
                // that moment.
                return new LogDto { genre = source.genre, description = source.description, comment = source.comment };
            }
        }
    }
}
