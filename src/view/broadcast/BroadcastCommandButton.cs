/*
 * Runs the broadcast flow on click. While the Yellow Pages site can still be visited, it shows a
 * disclaimer and visits it. Otherwise it asks for confirmation, starts the relay through asyncWork
 * and reports in the status box.
 */
using pecastarter.view.component;
using pecastarter.viewmodel;
using System.ComponentModel;
using System.Windows;

namespace pecastarter.view.broadcast {
	class BroadcastCommandButton : CommandButtonBase {
		/**
		 * クリック
		 */
		protected override void OnClick() {
			base.OnClick();

			BroadcastViewModel vm = parent.DataContext as BroadcastViewModel;

			if(vm.visitYellowPagesCommand.CanExecute(null)) {
				// YPサイトにアクセスしていない場合

				MessageBox.Show("利用するYellowPages（以下YP）の注意事項をよく確認してください。\r\n"
					+ "本ソフトウェアは各YPとは一切関係ありません。また、本ソフトウェア並びに制作者はあなたが"
					+ "配信するチャンネルの内容に責任を負いません。", "注意", MessageBoxButton.OK, MessageBoxImage.Exclamation);
					
				// YPサイトにアクセスする
				vm.visitYellowPagesCommand.Execute(null);
			} else {
				if(!new view.dialog.YesNoDialog().showDialog(parent, "リレーを作成します。よろしいですか？")) {
					parent.statusTextBox.Text = "キャンセルしました";
					return;
				}

				// The first delegate starts the relay and then refreshes the info, in that order.
				// The second, a RunWorkerCompleted-style handler, writes the success message.
				asyncWork(delegate(object doWorkSender, DoWorkEventArgs doWorkEvent) {
					// リレー開始
					vm.broadcastCommand.Execute(null);
					// リレー開始直後に情報更新
					vm.updateCommand.Execute(null);
				}, delegate(object runWorkerCompletedSender, RunWorkerCompletedEventArgs runWorkerCompletedEvent) {
					// お知らせ
					parent.statusTextBox.Text = "リレーを作成しました";
				}, false);
			}
		}

		public override void updateIsEnabled() {
			// The enabled state mirrors broadcastCommand.CanExecute.
			IsEnabled = (parent.DataContext as BroadcastViewModel).broadcastCommand.CanExecute(null);
		}
	}
}
