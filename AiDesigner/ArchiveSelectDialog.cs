/*
 * Dialog whose only content is a file-select panel filling it; FileName reads the panel's value,
 * which starts as null.
 */
using System.Windows.Forms;

namespace AiDesigner
{
    public partial class ArchiveSelectDialog : BaseForm
    {

        internal string FileName
        {
            get
            {
                return mutipleAiSelect.FileName;
            }
        }

        /// <summary>
        /// Initializes the form
        /// </summary>
        public ArchiveSelectDialog()
        {
            InitializeComponent();
        }

    }
}
