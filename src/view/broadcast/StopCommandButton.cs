/*
 * Drives the broadcast view's stop button. Its enabled state follows the view model's stop
 * command, and its caption shows a countdown whenever countOfStop is zero or more. A click does
 * one of three things: it cancels a running countdown by setting countOfStop to -1; it starts a
 * background countdown of the configured delay that runs the stop command at zero; or, with no
 * delay, it asks for confirmation and runs the stop command in the background. countOfStop is
 * shared between the UI thread and the worker, and -1 means no countdown.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Threading;

using pecastarter.common;
using pecastarter.viewmodel;
using pecastarter.view.dialog;

namespace pecastarter.view.broadcast
{
    class StopCommandButton : CommandButtonBase
    {
        /// <summary>
        /// IsEnabledを更新します
        /// </summary>
        public override void updateIsEnabled()
        {
            this.IsEnabled = (parent.DataContext as BroadcastViewModel).stopCommand.CanExecute(null);
        }

        /// <summary>
        /// Contentを更新します
        /// </summary>
        public void updateContent()
        {
            // A count of 3 gives the caption "...3", while -1 restores the normal stop caption.
            if ((parent.DataContext as BroadcastViewModel).countOfStop >= 0)
            {
                this.Content = new StringBuilder().Append("...").Append((parent.DataContext as BroadcastViewModel).countOfStop).ToString();
                return;
            }
            this.Content = "切断";
        }

        /// <summary>
        /// クリック時の動き
        /// </summary>
        protected override void OnClick()
        {
            //切断のキャンセル
            if ((parent.DataContext as BroadcastViewModel).countOfStop == 0)
            {
                // Zero means the countdown has already reached the stop itself, so this click is
                // ignored.
                return;
            }
            else if ((parent.DataContext as BroadcastViewModel).countOfStop > 0)
            {
                // parent.DataContext is the same object the worker locks, so -1 is written between
                // worker ticks. The worker then sees a negative count and leaves its loop.
                lock (parent.DataContext)
                {
                    (parent.DataContext as BroadcastViewModel).countOfStop = -1;
                }
                parent.updateIsEnabledOnButtons();
                parent.statusTextBox.Text = "キャンセルしました";
                return;
            }

            //切断
            if ((parent.DataContext as BroadcastViewModel).settingsViewModel.delay > 0)
            {
                // The import, broadcast and update buttons are switched off for the countdown.
                // They are switched back on through updateIsEnabledOnButtons in the completion
                // step.
                parent.importButton.IsEnabled = false;
                parent.broadcastButton.IsEnabled = false;
                parent.updateButton.IsEnabled = false;
                BroadcastViewModel vm = (parent.DataContext as BroadcastViewModel);
                asyncWork(
                    (doWorkSender, doWorkEvent) =>
                    {
                        // Starting at delay + 1 means the first pass lowers the count to delay.
                        // With delay 3 the count goes 3, 2, 1, 0 across three one-second sleeps,
                        // and the stop runs on the fourth pass.
                        vm.countOfStop = vm.settingsViewModel.delay + 1;
                        while (true)
                        {
                            lock (vm)
                            {
                                if (vm.countOfStop < 0) //キャンセルに反応して回避
                                {
                                    break;
                                }

                                vm.countOfStop--;
                                if (vm.countOfStop == 0)
                                {
                                    // The window is disabled through the dispatcher because this
                                    // runs on the worker thread; BeginInvoke does not wait for the UI
                                    // thread, which may be blocked on this lock by a cancel click.
                                    parent.Dispatcher.BeginInvoke(new Action(() => { parent.IsEnabled = false; }));
                                    // The stop command runs while the lock is held, so a cancel
                                    // click cannot write -1 in the middle of the stop.
                                    vm.stopCommand.Execute(null);
                                    parent.Dispatcher.BeginInvoke(new Action(() => { parent.statusTextBox.Text = "リレーを切断しました"; }));
                                    break;
                                }
                            }
                            // The sleep sits outside the lock, so a cancel click can take the lock
                            // during the wait.
                            Thread.Sleep(1000);
                        }
                    },
                    (runWorkerCompletedSender, runWorkerCompletedEvent) =>
                    {
                        (parent.DataContext as BroadcastViewModel).countOfStop = -1;
                        // Resetting to -1 here also covers the case where the countdown reached
                        // zero, so the caption and buttons return to the idle state.
                        parent.updateIsEnabledOnButtons();  //ボタンを有効化
                        parent.IsEnabled = true;
                    },
                    true
                );
                return;
            }

            // Without a delay the stop needs an explicit yes in a confirmation dialog, and a no
            // only reports the cancel in the status box.
            YesNoDialog dialog = new YesNoDialog();
            if (!dialog.showDialog(parent, "リレーを切断します。よろしいですか？"))
            {
                parent.statusTextBox.Text = "キャンセルしました";
                return;
            }
            doStop();
        }

        /// <summary>
        /// 切断処理を行います。
        /// </summary>
        private void doStop()
        {
            // The view model is captured before the work starts, and the status text is set only
            // after the stop command returns.
            BroadcastViewModel vm = (parent.DataContext as BroadcastViewModel);
            asyncWork(
                (doWorkSender, doWorkEvent) => vm.stopCommand.Execute(null),
                (runWorkerCompletedSender, runWorkerCompletedEvent) => parent.statusTextBox.Text = "リレーを切断しました",
                false
            );
        }
    }
}
