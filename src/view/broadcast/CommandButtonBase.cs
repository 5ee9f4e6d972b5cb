/*
 * Base class for the main window's command buttons. It finds the owning MainWindow lazily and runs
 * a command's work on a BackgroundWorker. The completion handler runs on the UI thread, where it
 * shows errors and restores the window.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace pecastarter.view.broadcast {
	/// <summary>
	/// メインウィンドウのコマンドを実行するボタンの基底クラス
	/// </summary>
	abstract class CommandButtonBase : Button {
		private MainWindow _parent;

		/// <summary>
		/// ボタンを置いているメインウィンドウ。最初はUIスレッドから取得する
		/// </summary>
		protected MainWindow parent {
			// Window.GetWindow is called once and the result cached, so the first access must
			// happen on the UI thread, as the comment above requires.
			get { return _parent ?? (_parent = (MainWindow)Window.GetWindow(this)); }
		}

		/// <summary>
		/// コマンドを実行できるかどうかでIsEnabledを更新します
		/// </summary>
		public abstract void updateIsEnabled();

		/// <summary>
		/// doWorkを別スレッドで、終わるとcompletedをUIスレッドで実行します。
		/// isCancelableがfalseのときは終わるまでウィンドウを無効にし、その後でボタンを更新します。
		/// trueのときはキャンセルのクリックを受けられるようウィンドウをそのままにし、戻すのはcompletedに任せます。
		/// </summary>
		protected void asyncWork(DoWorkEventHandler doWork, RunWorkerCompletedEventHandler completed, bool isCancelable) {
			BackgroundWorker worker = new BackgroundWorker();
			worker.DoWork += doWork;
			// completed runs before the error message is written, so on failure the error text
			// replaces whatever status completed set.
			worker.RunWorkerCompleted += (sender, e) => {
				completed(sender, e);
				if(e.Error != null) {
					parent.statusTextBox.Text = e.Error.Message;
				}
				if(!isCancelable) {
					parent.IsEnabled = true;
					parent.updateIsEnabledOnButtons();
				}
			};

			if(!isCancelable) {
				// The window is disabled before the worker starts, so no other button can be
				// clicked while the work runs.
				parent.IsEnabled = false;
			}
			// Called from the UI thread, so RunWorkerCompleted is raised back on the UI thread.
			worker.RunWorkerAsync();
		}
	}
}
