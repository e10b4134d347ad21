using System.Windows.Forms;


namespace AiDesigner
{
    public partial class BasePanel : UserControl
    {
        /// <summary>
        /// Base for the tool's panels. The four 2-pixel Fixed3D labels docked to each edge draw a
        /// sunken border around whatever a child panel adds.
        /// </summary>
        public BasePanel()
        {
            // The border labels must exist before a child's own InitializeComponent adds controls
            // over them.
            InitializeComponent();
        }

        /// <summary>
        /// Placeholder method; child classes override it so that callers
        /// can refresh any panel without casting it to the child class.
        /// </summary>
        public virtual void OnPanelRefresh()
        {

        }

    }
}
