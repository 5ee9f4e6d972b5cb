/*
 * Code-behind for the external-source page that fills the stream-type list and attaches an
 * ExternalSourceViewModel. It also moves field values to and from settings. Text fields go through
 * the inherited save and load, while the type combo box is stored directly under
 * ExternalSource_type.
 */
using System.Windows.Controls;
using pecastarter.view.component;
using System.Windows;
namespace pecastarter.view.page {
	/// <summary>
	/// ExternalSource.xaml の相互作用ロジック
	/// </summary>
	public partial class ExternalSource : PageFrame {
		public ExternalSource() {
			InitializeComponent();
			// PeerCastのfetchが受け付けるストリームの種類
			type.ItemsSource = new[] { "WMV", "FLV", "MKV", "WEBM", "MP3", "OGG", "OGM", "NSV", "RAW" };
			
			// ビューモデル
			DataContext = new viewmodel.ExternalSourceViewModel();
		}

		public override void save() {
			save(url);
			save(name);
			save(genre);
			save(description);
			save(contact);
			save(comment);
			saveFromComboBox(type);
		}

		public override void load() {
			load(url);
			load(name);
			load(genre);
			load(description);
			load(contact);
			load(comment);
			loadToComboBox(type);
		}

		public void updateTarget() {
			// Each control needs a binding on the named property. GetBindingExpression returns
			// null otherwise, and UpdateTarget would then throw.
			url.GetBindingExpression(ComboBox.TextProperty).UpdateTarget();
			name.GetBindingExpression(ComboBox.TextProperty).UpdateTarget();
			genre.GetBindingExpression(ComboBox.TextProperty).UpdateTarget();
			description.GetBindingExpression(ComboBox.TextProperty).UpdateTarget();
			contact.GetBindingExpression(ComboBox.TextProperty).UpdateTarget();
			comment.GetBindingExpression(ComboBox.TextProperty).UpdateTarget();
			type.GetBindingExpression(ComboBox.SelectedValueProperty).UpdateTarget();
		}

		/// <summary>
		/// 履歴の項目の削除ボタン。その項目を持つコンボボックスの履歴から消す
		/// </summary>
		private void button_Click(object sender, RoutedEventArgs e) {
			Button button = (Button)sender;
			// Walks from the button to its item container, then to the owning ItemsControl, and
			// removes the button's data item from Items. Items.Remove throws if that control uses
			// ItemsSource.
			ItemsControl.ItemsControlFromItemContainer(ItemsControl.ContainerFromElement(null, button)).Items.Remove(button.DataContext);
			// Marks the click as handled so it stops bubbling to ancestors.
			e.Handled = true;
		}

		private void saveFromComboBox(ComboBox target) {
			Properties.Settings.Default["ExternalSource_type"] = target.Text;
		}
		
		private void loadToComboBox(ComboBox target) {
			target.Text = Properties.Settings.Default.ExternalSource_type;
		}
	}
}
