/*
 * Handles the main window: the constructor builds the BroadcastViewModel from the view models of
 * the external-source and settings pages, restores the saved position, and wires events. When the
 * window loads, both pages read their settings, and then the tray icon and button states are
 * refreshed. Leaving the settings page saves it, so later commands see the new values. A
 * one-second DispatcherTimer refreshes the stop button's countdown. On closing, pages and position
 * are written into Settings and persisted.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using pecastarter.viewmodel;

namespace pecastarter.view {
	/// <summary>
	/// MainWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class MainWindow : GlassWindow {
		private System.Windows.Forms.NotifyIcon notifyIcon;

		public MainWindow() {
			InitializeComponent();
			// These casts need the pages' DataContexts to be set by the XAML during
			// InitializeComponent.
			DataContext = new BroadcastViewModel((ExternalSourceViewModel)externalSource.DataContext, (SettingsViewModel)settings.DataContext);

			if(Properties.Settings.Default.Settings_isSavePosition) {
				Left = Properties.Settings.Default.MainWindow_left;
				Top = Properties.Settings.Default.MainWindow_top;
			}

			Loaded += (sender, e) => {
				externalSource.load();
				settings.load();
				updateNotifyIcon();
				// Buttons are updated last, after the pages have loaded their values.
				updateIsEnabledOnButtons();
			};
			// 設定のページで変えた値を次のコマンドから使う
			settings.LostKeyboardFocus += (sender, e) => {
				settings.save();
				updateNotifyIcon();
			};
			// 切断までのカウントダウンを表示する(このコンストラクタでタイマーは動き出す)
			new DispatcherTimer(TimeSpan.FromSeconds(1), DispatcherPriority.Normal, (sender, e) => stopButton.updateContent(), Dispatcher);
		}

		/// <summary>
		/// 各ボタンのIsEnabledをコマンドから更新します
		/// </summary>
		public void updateIsEnabledOnButtons() {
			// Each button asks its own command's CanExecute.
			importButton.updateIsEnabled();
			broadcastButton.updateIsEnabled();
			updateButton.updateIsEnabled();
			stopButton.updateIsEnabled();
			stopButton.updateContent();
		}

		/// <summary>
		/// 設定に合わせて通知領域のアイコンを表示、削除します
		/// </summary>
		private void updateNotifyIcon() {
			// The icon is created only when enabled and absent, and disposed only when disabled
			// and present, so repeated calls cause no duplicate icons.
			if(Properties.Settings.Default.Settings_isNotifyIcon && notifyIcon == null) {
				notifyIcon = new System.Windows.Forms.NotifyIcon { Icon = System.Drawing.SystemIcons.Application, Text = Title, Visible = true };
				notifyIcon.Click += (sender, e) => {
					// A minimized window is restored first; otherwise Activate alone would leave
					// it minimized.
					if(WindowState == WindowState.Minimized) {
						WindowState = WindowState.Normal;
					}
					Activate();
				};
			} else if(!Properties.Settings.Default.Settings_isNotifyIcon && notifyIcon != null) {
				notifyIcon.Dispose();
				notifyIcon = null;
			}
		}

		protected override void OnClosing(CancelEventArgs e) {
			// The pages copy their control values into Settings first, so the single Save call
			// below persists them together with the position.
			externalSource.save();
			settings.save();
			// When saving the position is off, the previously stored position is left untouched.
			if(Properties.Settings.Default.Settings_isSavePosition) {
				Properties.Settings.Default.MainWindow_left = Left;
				Properties.Settings.Default.MainWindow_top = Top;
			}
			Properties.Settings.Default.Save();
			// The icon exists only while the setting is enabled, so it may be null here.
			notifyIcon?.Dispose();
			base.OnClosing(e);
		}
	}
}
