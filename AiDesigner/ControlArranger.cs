/*
 * Extension method that repaints each control in a collection, pumping window messages after each
 * one.
 */
using System.Windows.Forms;

namespace AiDesigner
{
    public static class ControlArranger
    {
        private static bool refreshing = false;

        public static void RefreshAll(this Control.ControlCollection ctrlColl)
        {
            // DoEvents can run handlers that call back here, so the flag makes such nested calls
            // return at once.
            if (refreshing) { return; }

            refreshing = true;
            foreach (Control ctrl in ctrlColl)
            {
                ctrl.Refresh();
                Application.DoEvents();
            }
            refreshing = false;
        }
    }
}
