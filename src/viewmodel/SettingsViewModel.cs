/*
 * Holds the settings page's view model. logPath raises change notification so a folder chosen in a
 * dialog appears in the page, and delay reads the stored setting directly.
 */
using System.ComponentModel;

namespace pecastarter.viewmodel
{
    /// <summary>
    /// 設定のページのビューモデル
    /// </summary>
    public class SettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// This is read once when the object is built; later changes flow through the page rather
        /// than back from Settings.
        /// </summary>
        private string _logPath = Properties.Settings.Default.Settings_logPath;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// ログの出力先。ダイアログで選んだフォルダを表示するため変更を通知する
        /// </summary>
        public string logPath
        {
            get { return _logPath; }
            set
            {
                _logPath = value;
                // A listener such as the page's binding refreshes the text from this event.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("logPath"));
            }
        }

        /// <summary>
        /// 切断までの待ち時間(秒)
        /// </summary>
        public int delay
        {
            // No notification is raised here; the value reflects whatever the settings page last
            // saved.
            get { return Properties.Settings.Default.Settings_delay; }
        }
    }
}
