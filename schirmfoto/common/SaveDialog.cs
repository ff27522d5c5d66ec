using System.Windows.Forms;

namespace schirmfoto.common
{
    /// <summary>
    /// Asks where to save the picture, as PNG, JPG or PDF. DialogCommand tells which; it is None
    /// when the dialog was cancelled.
    /// </summary>
    public class SaveDialog
    {
        public enum SaveDialogCommand
        {
            None,
            SaveAsPng,
            SaveAsJpg,
            SaveAsPdf
        }

        public SaveDialogCommand DialogCommand { get; private set; }

        public string Filename { get; private set; }

        public DialogResult ShowDialog()
        {
            using (var dialog = new SaveFileDialog { Filter = "PNG (*.png)|*.png|JPG (*.jpg)|*.jpg|PDF (*.pdf)|*.pdf", FileName = "Schirmfoto" })
            {
                DialogResult result = dialog.ShowDialog();
                DialogCommand = result == DialogResult.OK ? (SaveDialogCommand)dialog.FilterIndex : SaveDialogCommand.None;
                Filename = result == DialogResult.OK ? dialog.FileName : null;
                return result;
            }
        }
    }
}
