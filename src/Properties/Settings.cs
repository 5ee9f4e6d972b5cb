/*
 * Holds the user-scoped settings that ApplicationSettingsBase persists, shared through the one
 * instance returned by Default. Each property reads and writes the base indexer under a key equal
 * to its own name and casts the stored object to the property type. Defaults are given as
 * DefaultSettingValue strings and converted to that type. The StringCollection properties have no
 * default, so they read null until a value is stored. Property changes stay in memory until Save
 * is called.
 */
using System.Collections.Specialized;
using System.Configuration;
using pecastarter.common;

namespace pecastarter.Properties
{
    /// <summary>
    /// 保存する設定。コントロールの値は「ページのクラス名_コントロール名」で保存する
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized makes indexer access thread-safe. This matters because PeercastModel reads
        /// Settings_serverAddress from BackgroundWorker threads while the UI thread may be saving
        /// pages.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Keys take the form "page class name_control name", so PageFrame's indexer calls on an
        /// ExternalSource page find these properties. A control name without a matching property
        /// here makes the indexer throw.
        /// </summary>
        [UserScopedSetting]
        public StringCollection ExternalSource_url { get { return (StringCollection)this["ExternalSource_url"]; } set { this["ExternalSource_url"] = value; } }

        /// <summary>
        /// Like the other collections, this has no default value, so it is null on first run;
        /// HistoryComboBox.load returns early on null.
        /// </summary>
        [UserScopedSetting]
        public StringCollection ExternalSource_name { get { return (StringCollection)this["ExternalSource_name"]; } set { this["ExternalSource_name"] = value; } }

        [UserScopedSetting]
        public StringCollection ExternalSource_genre { get { return (StringCollection)this["ExternalSource_genre"]; } set { this["ExternalSource_genre"] = value; } }

        [UserScopedSetting]
        public StringCollection ExternalSource_description { get { return (StringCollection)this["ExternalSource_description"]; } set { this["ExternalSource_description"] = value; } }

        [UserScopedSetting]
        public StringCollection ExternalSource_contact { get { return (StringCollection)this["ExternalSource_contact"]; } set { this["ExternalSource_contact"] = value; } }

        [UserScopedSetting]
        public StringCollection ExternalSource_comment { get { return (StringCollection)this["ExternalSource_comment"]; } set { this["ExternalSource_comment"] = value; } }

        /// <summary>
        /// The string "WMV" is the stream type passed to PeerCast's fetch command when the page has
        /// not stored another value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("WMV")]
        public string ExternalSource_type { get { return (string)this["ExternalSource_type"]; } set { this["ExternalSource_type"] = value; } }

        [UserScopedSetting, DefaultSettingValue("localhost:7144")]
        public string Settings_serverAddress { get { return (string)this["Settings_serverAddress"]; } set { this["Settings_serverAddress"] = value; } }

        /// <summary>
        /// This is read by MainWindow.updateNotifyIcon, which creates or disposes the tray icon to
        /// match it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Settings_isNotifyIcon { get { return (bool)this["Settings_isNotifyIcon"]; } set { this["Settings_isNotifyIcon"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Settings_isSavePosition { get { return (bool)this["Settings_isSavePosition"]; } set { this["Settings_isSavePosition"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool Settings_logging { get { return (bool)this["Settings_logging"]; } set { this["Settings_logging"] = value; } }

        /// <summary>
        /// The default string "CSV" is converted to the OutputType member of that name.
        /// LogModel.start treats any value other than HTML as CSV.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("CSV")]
        public OutputType Settings_logOutputBy { get { return (OutputType)this["Settings_logOutputBy"]; } set { this["Settings_logOutputBy"] = value; } }

        /// <summary>
        /// The empty default makes LogModel.start fall back to LogDefine.LOG_PATH.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Settings_logPath { get { return (string)this["Settings_logPath"]; } set { this["Settings_logPath"] = value; } }

        /// <summary>
        /// This is a number of seconds, exposed through SettingsViewModel.delay.
        /// PageFrame.saveByInt leaves it unchanged when the text box holds something that is not a
        /// number.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int Settings_delay { get { return (int)this["Settings_delay"]; } set { this["Settings_delay"] = value; } }

        /// <summary>
        /// ウィンドウの位置、Settings_isSavePositionが有効なときに保存する
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public double MainWindow_left { get { return (double)this["MainWindow_left"]; } set { this["MainWindow_left"] = value; } }

        /// <summary>
        /// Like MainWindow_left, this is applied in the MainWindow constructor and written in
        /// OnClosing only while Settings_isSavePosition is true.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public double MainWindow_top { get { return (double)this["MainWindow_top"]; } set { this["MainWindow_top"] = value; } }
    }
}
