/*
 * Builds the designer-laid confirmation dialog, whose two buttons end it with Cancel or OK.
 */
using System.Windows.Forms;

namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    public partial class OverwriteSingleWClassWarning : Form
    {
        public OverwriteSingleWClassWarning()
        {
            InitializeComponent();
        }
    }
}
