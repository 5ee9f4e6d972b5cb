/*
 * Handles the update button: it sends the current external-source values to PeerCast in the
 * background and then reports success.
 */
using pecastarter.viewmodel;

namespace pecastarter.view.broadcast {
	class UpdateCommandButton : CommandButtonBase {
		/**
		 * クリック
		 */
		protected override void OnClick() {
			base.OnClick();

			BroadcastViewModel vm = parent.DataContext as BroadcastViewModel;
			asyncWork(delegate {
				vm.updateCommand.Execute(null);
			}, delegate {
				// This also runs after a failure, but the base class then overwrites it with the
				// error message.
				parent.statusTextBox.Text = "チャンネル情報を更新しました";
			}, false);
		}

		public override void updateIsEnabled() {
			IsEnabled = (parent.DataContext as BroadcastViewModel).updateCommand.CanExecute(null);
		}
	}
}
