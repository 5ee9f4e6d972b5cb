/*
 * Shows a modal Yes/No confirmation over an owner window and returns true only for "Yes".
 */
using System.Windows;

namespace pecastarter.view.dialog {
	/// <summary>
	/// はい/いいえを尋ねるダイアログ
	/// </summary>
	class YesNoDialog {
		/// <summary>
		/// ownerの上にmessageを表示し、「はい」ならtrueを返します
		/// </summary>
		public bool showDialog(Window owner, string message) {
			return MessageBox.Show(owner, message, "確認", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
		}
	}
}
