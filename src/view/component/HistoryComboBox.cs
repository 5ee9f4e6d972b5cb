/*
 * Provides an editable combo box whose items are its input history, each shown with a "×" button.
 * The page style handles that button. save moves the current text to the front of the history and
 * returns a copy, and load restores a history and selects its first entry.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace pecastarter.view.component {
	/// <summary>
	/// 入力した値を履歴として覚える編集可能なコンボボックス。履歴の項目ごとに削除ボタンを表示する
	/// </summary>
	public class HistoryComboBox : ComboBox {
		/// <summary>
		/// The item template puts the button docked right first; the TextBlock, added last, fills
		/// the remaining width of the DockPanel.
		/// </summary>
		public HistoryComboBox() {
			// 削除ボタンのClickはページのスタイルで処理する
			FrameworkElementFactory button = new FrameworkElementFactory(typeof(Button));
			button.SetValue(DockPanel.DockProperty, Dock.Right);
			button.SetValue(Button.ContentProperty, "×");
			FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
			text.SetBinding(TextBlock.TextProperty, new Binding());
			FrameworkElementFactory panel = new FrameworkElementFactory(typeof(DockPanel));
			panel.AppendChild(button);
			panel.AppendChild(text);
			ItemTemplate = new DataTemplate { VisualTree = panel };
		}

		/// <summary>
		/// 現在の値を履歴の先頭に置き(重複なし)、履歴を返します
		/// </summary>
		public StringCollection save() {
			// For a history [b, a] with text "a", the item is removed and reinserted, giving [a,
			// b]. Empty text adds nothing.
			string current = Text;
			if(current != "") {
				Items.Remove(current);
				Items.Insert(0, current);
			}
			// The captured text is put back after Items has been changed.
			Text = current;

			StringCollection history = new StringCollection();
			foreach(string item in Items) {
				history.Add(item);
			}
			return history;
		}

		/// <summary>
		/// 履歴と最後の値を戻します
		/// </summary>
		public void load(StringCollection history) {
			// Null means no history has been stored yet, so the current items and text are kept.
			if(history == null) {
				return;
			}

			Items.Clear();
			foreach(string item in history) {
				Items.Add(item);
			}
			if(history.Count > 0) {
				// The first entry is the last value saved, because save always puts it at the
				// front.
				Text = history[0];
			}
		}
	}
}
