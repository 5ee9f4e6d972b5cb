// Stand-in for the Windows API Code Pack's dialog result (the package is not served here).
namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None, Ok, Cancel
    }
}
