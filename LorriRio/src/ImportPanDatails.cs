using System.Windows.Forms;

namespace FormMasterUpload
{
    /// <summary>
    /// The PAN details import window. btnImportPanDetails_Click opens it, but no control of the
    /// main window is wired to that handler, so nothing opens it today.
    /// </summary>
    public class ImportPanDatails : Form
    {
        public int FormId { get; set; }
    }
}
