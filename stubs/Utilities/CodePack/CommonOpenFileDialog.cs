// Stand-in for the Windows API Code Pack dialogs (Microsoft.WindowsAPICodePack.Dialogs): the common open-file/folder
// dialog, shown with the WinForms OpenFileDialog or FolderBrowserDialog.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult { None = 0, Ok = 1, Cancel = 2 }

    public class CommonFileDialogFilter
    {
        /// <param name="extensionList">patterns separated by ';', e.g. "*.ulg;*.bin"</param>
        public CommonFileDialogFilter(string displayName, string extensionList)
        {
            DisplayName = displayName;
            Extensions = extensionList;
        }

        public string DisplayName { get; }
        public string Extensions { get; }
    }

    public class CommonOpenFileDialog : IDisposable
    {
        public bool IsFolderPicker { get; set; }
        public bool Multiselect { get; set; }
        public string Title { get; set; }
        public Collection<CommonFileDialogFilter> Filters { get; } = new Collection<CommonFileDialogFilter>();
        /// <summary>The chosen file or folder.</summary>
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
                using (var dialog = new FolderBrowserDialog { Description = Title ?? "" })
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return CommonFileDialogResult.Cancel;
                    FileName = dialog.SelectedPath;
                    return CommonFileDialogResult.Ok;
                }

            using (var dialog = new OpenFileDialog { Title = Title ?? "", Multiselect = Multiselect })
            {
                dialog.Filter = string.Join("|", Filters.Select(f => f.DisplayName + " (" + f.Extensions + ")|" + f.Extensions));
                if (dialog.ShowDialog() != DialogResult.OK)
                    return CommonFileDialogResult.Cancel;
                FileName = dialog.FileName;
                return CommonFileDialogResult.Ok;
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub, while the Code Pack dialog's Dispose releases the
        /// native dialog it wraps.
        /// </summary>
        public void Dispose() { }
    }
}
