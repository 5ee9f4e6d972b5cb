/*
 * Serves as the base for settings-backed pages. It copies control values to and from Settings
 * under the key "page class name_control name". For example, a control named url on an
 * ExternalSource page uses ExternalSource_url. Subclasses implement save and load by calling these
 * helpers for each control.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using pecastarter.view.component;

namespace pecastarter.view.page {
	/// <summary>
	/// ページの基底クラス。コントロールの値を「ページのクラス名_コントロール名」の設定に保存する
	/// </summary>
	public abstract class PageFrame : UserControl {
		public abstract void save();

		public abstract void load();

		private string settingName(FrameworkElement target) {
			// GetType gives the concrete page class, so a subclass's name forms the prefix. A key
			// without a matching Settings property makes the indexer throw.
			return GetType().Name + "_" + target.Name;
		}

		protected void save(HistoryComboBox target) {
			Properties.Settings.Default[settingName(target)] = target.save();
		}

		protected void load(HistoryComboBox target) {
			target.load((StringCollection)Properties.Settings.Default[settingName(target)]);
			// Textのバインディングはフォーカスが外れるまでビューモデルに反映されない
			target.GetBindingExpression(ComboBox.TextProperty)?.UpdateSource();
		}

		protected void save(CheckBox target) {
			// An indeterminate (null) check state is saved as false.
			Properties.Settings.Default[settingName(target)] = target.IsChecked == true;
		}

		protected void load(CheckBox target) {
			// The cast fails if the stored setting is not a bool.
			target.IsChecked = (bool)Properties.Settings.Default[settingName(target)];
		}

		protected void saveByString(TextBox target) {
			Properties.Settings.Default[settingName(target)] = target.Text;
		}

		/// <summary>
		/// 数値でないときは保存している値のまま
		/// </summary>
		protected void saveByInt(TextBox target) {
			int value;
			// Text such as "abc" or an empty string fails to parse, so the stored value stays.
			if(int.TryParse(target.Text, out value)) {
				Properties.Settings.Default[settingName(target)] = value;
			}
		}

		protected void load(TextBox target) {
			// ToString works for both string and int settings, which is why one load serves
			// saveByString and saveByInt.
			target.Text = Properties.Settings.Default[settingName(target)].ToString();
			// The source is pushed immediately, because the view model otherwise sees the loaded
			// text only after focus leaves.
			target.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
		}
	}
}
