using System.Windows.Forms;

namespace AiDesigner
{
    public partial class DesignNameDialog : BaseForm
    {
        /// <summary>
        /// ctor invokes the initializeComponent method to build the window
        /// </summary>
        public DesignNameDialog()
        {
            // Builds the form and its embedded name panel.
            InitializeComponent();
        }

        /// <summary>
        /// Returns the name entered in the panel
        /// </summary>
        public string GetAiName()
        {
           // Returns whatever the panel currently shows as the design name; no validation is done
           // here.
           return newAiWindowPanel.GetDisplayName();
        }
    }
}
