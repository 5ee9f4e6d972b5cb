/*
 * Handles the import button: it fetches the broadcasting channels in the background, then on the
 * UI thread asks about each one and imports the first the user accepts.
 */
using System.ComponentModel;
using pecastarter.dto;
using pecastarter.view.dialog;
using pecastarter.viewmodel;

namespace pecastarter.view.broadcast {
	class ImportCommandButton : CommandButtonBase {
		/**
		 * クリック
		 * PeerCastが配信中のチャンネルを順に尋ね、最初に「はい」と答えたものを取り込む
		 */
		protected override void OnClick() {
			base.OnClick();

			// The view model is read here on the UI thread and captured for use on the worker
			// thread.
			BroadcastViewModel vm = parent.DataContext as BroadcastViewModel;
			asyncWork(delegate {
				vm.importCommand.Execute(null);
			}, delegate(object runWorkerCompletedSender, RunWorkerCompletedEventArgs runWorkerCompletedEvent) {
				// On failure the base class has already put the error message in the status box,
				// so nothing else is done.
				if(runWorkerCompletedEvent.Error != null) {
					return;
				}
				if(vm.broadcastChannels.Count == 0) {
					parent.statusTextBox.Text = "配信中のチャンネルがありません";
					return;
				}
				// Channels are asked about in list order. The first "Yes" imports that channel and
				// stops the loop, and answering "No" to every channel ends with the cancelled
				// message.
				foreach(ChannelDto channel in vm.broadcastChannels) {
					if(new YesNoDialog().showDialog(parent, channel + " を取り込みますか？")) {
						vm.import(channel);
						// ExternalSourceViewModel raises no change notification, so the page has
						// to be told to refresh its controls.
						parent.externalSource.updateTarget();
						parent.statusTextBox.Text = channel + " を取り込みました";
						return;
					}
				}
				parent.statusTextBox.Text = "キャンセルしました";
			}, false);
		}

		public override void updateIsEnabled() {
			IsEnabled = (parent.DataContext as BroadcastViewModel).importCommand.CanExecute(null);
		}
	}
}
