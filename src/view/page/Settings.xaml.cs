/*
 * Backs the settings page. It creates a SettingsViewModel as its data context, adds a context menu
 * entry that opens readme.txt, and moves values between the page's controls and the application
 * settings. save and load handle the same seven controls in the same order, mostly through helper
 * overloads. The log format is a CSV and HTML radio button pair, mapped to OutputType in this
 * class. A folder-picker button writes the chosen folder to the view model's logPath.
 */
using System.Windows;
using System.Windows.Controls;
using pecastarter.common;
using pecastarter.viewmodel;

using Microsoft.WindowsAPICodePack.Dialogs;

namespace pecastarter.view.page
{
    /// <summary>
    /// Settings.xaml の相互作用ロジック
    /// </summary>
    public partial class Settings : PageFrame
    {
        public Settings()
        {
            InitializeComponent();
            this.DataContext = new SettingsViewModel();

            MenuItem readme = new MenuItem();
            readme.Header = "このソフトウェアについて";
            // Process.Start with a bare file name opens readme.txt through the shell, resolved
            // against the current working directory.
            readme.Click += (s, e) => System.Diagnostics.Process.Start("readme.txt");
            this.ContextMenu = new ContextMenu();
            this.ContextMenu.Items.Add(readme);
        }

        /// <summary>
        /// XAMLからプロパティに値を格納します。
        /// </summary>
        public override void save()
        {
            saveByString(serverAddress);
            save(isNotifyIcon);
            save(isSavePosition);
            save(logging);
            save(logOutputByCSV, logOutputByHTML);
            saveByInt(delay);
            saveByString(logPath);
        }

        /// <summary>
        /// プロパティからXAMLに値を格納します。
        /// </summary>
        public override void load()
        {
            load(serverAddress);
            load(isNotifyIcon);
            load(isSavePosition);
            load(logging);
            load(logOutputByCSV, logOutputByHTML);
            load(delay);
            load(logPath);
        }

        /// <summary>
        /// プロパティのItemをXAMLに書き込む
        /// </summary>
        /// <param name="target1">CSVを表すRadioButton</param>
        /// <param name="target2">HTMLを表すRadioButton</param>
        protected void load(RadioButton target1, RadioButton target2)
        {
            // Only CSV and HTML are handled, so any other stored value leaves both buttons as they
            // were.
            switch (Properties.Settings.Default.Settings_logOutputBy)
            {
                case OutputType.CSV:
                    target1.IsChecked = true;
                    target2.IsChecked = false;
                    break;
                case OutputType.HTML:
                    target1.IsChecked = false;
                    target2.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// XAMLのItemをプロパティに格納する
        /// </summary>
        /// <param name="target1">CSVを表すRadioButton</param>
        /// <param name="target2">HTMLを表すRadioButton</param>
        protected void save(RadioButton target1, RadioButton target2)
        {
            // CSV is checked first, so if both buttons were checked, CSV is stored. If neither is
            // checked, the stored setting is left unchanged.
            if (target1.IsChecked == true)
            {
                Properties.Settings.Default["Settings_logOutputBy"] = OutputType.CSV;
                return;
            }

            if (target2.IsChecked == true)
            {
                Properties.Settings.Default["Settings_logOutputBy"] = OutputType.HTML;
                return;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            CommonOpenFileDialog dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            // Only a Cancel result returns early; on any other result the dialog's FileName is
            // written to the view model's logPath.
            if(dialog.ShowDialog() == CommonFileDialogResult.Cancel)
            {
                return;
            }

            ((SettingsViewModel)DataContext).logPath = dialog.FileName;
        }
    }

}
