/*
 * Shows a folder picker that opens at the given path and offers a new-folder button. It returns
 * the chosen path on OK or an empty string otherwise, and the dialog is disposed either way.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace Garvovex.Burn.UI.Common.Logic
{
    [Export(typeof(IFolderBrowseManager))]
    public class FolderBrowseManager : IFolderBrowseManager
    {
        public string Browse(string initPath)
        {
            using (var fbd = new FolderBrowserDialog())
            {
                fbd.ShowNewFolderButton = true;
                fbd.SelectedPath = initPath;
                DialogResult result = fbd.ShowDialog();
                if (result == DialogResult.OK)
                {
                    return fbd.SelectedPath;
                }
            }
            return string.Empty;
        }
    }
}
