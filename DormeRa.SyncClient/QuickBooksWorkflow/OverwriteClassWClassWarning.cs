/*
 * Warning dialog with no code of its own: the designer-set DialogResult of each button (Cancel,
 * OK) is returned from ShowDialog.
 */
using System.Windows.Forms;

namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    public partial class OverwriteClassWClassWarning : Form
    {
        public OverwriteClassWClassWarning()
        {
            InitializeComponent();
        }
    }
}
