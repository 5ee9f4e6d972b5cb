// Stand-in for the Windows API Code Pack's open dialog (the package is not served here): the
// folder picker that the Settings page calls, handing on to the Windows Forms folder dialog.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public class CommonOpenFileDialog
    {
        /// <summary>
        /// Only folder picking is called; the Windows Forms dialog picks folders alone.
        /// </summary>
        public bool IsFolderPicker { get; set; }

        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return CommonFileDialogResult.Cancel;
                }
                FileName = dialog.SelectedPath;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
