/*
 * Wraps the wait panel's status label and progress bar so worker threads can update them. Each
 * setter checks InvokeRequired. Off the UI thread it posts the change with BeginInvoke and returns
 * without waiting, so changes land later in the order they were posted. On the UI thread it sets
 * the control directly.
 */
using System;
using System.Windows.Forms;

namespace AiDesigner
{
    /// <summary>
    /// Window that displays the progress of a long-running load
    /// </summary>
    public partial class ProgressWindow : BaseForm
    {
        /// <summary>
        /// ctor invokes the initializeComponent method to build the window
        /// </summary>
        public ProgressWindow()
        {
            InitializeComponent();
        }

        public void SetStatus(string message)
        {
            if (waitPanel.InvokeRequired)
            {
                // The delegate captures message, so the text applied is the one passed to this
                // call even if it runs later.
                waitPanel.BeginInvoke(
                    (MethodInvoker)delegate()
                    {
                        waitPanel.Status.Text = message;
                    });
            }
            else
            {
                waitPanel.Status.Text = message;
            }
        }

        public void SetMinimum(int min)
        {
            if (waitPanel.InvokeRequired)
            {
                waitPanel.BeginInvoke(
                    (MethodInvoker)delegate()
                    {
                        waitPanel.Progress.Minimum = min;
                    });
            }
            else
            {
                waitPanel.Progress.Minimum = min;
            }
        }
        public void SetMaximum(int max)
        {
            if (waitPanel.InvokeRequired)
            {
                waitPanel.BeginInvoke(
                    (MethodInvoker)delegate()
                    {
                        waitPanel.Progress.Maximum = max;
                    });
            }
            else
            {
                waitPanel.Progress.Maximum = max;
            }
        }

        /// <summary>
        /// Increments Progress Bar
        /// </summary>
        public void IncrementProgress()
        {
            if (waitPanel.InvokeRequired)
            {
                waitPanel.BeginInvoke(
                    (MethodInvoker)delegate()
                    {
                        // Adds one step: with Minimum 0 and Maximum 10, ten calls fill the bar,
                        // and ProgressBar throws if Value would pass Maximum.
                        waitPanel.Progress.Value+=1;
                    });
            }
            else
            {
                waitPanel.Progress.Value+=1;
            }
            
            // Runs pending messages on the calling thread so the bar repaints during a loop that
            // holds the UI thread.
            Application.DoEvents();


         }

        public void CompleteProgress()
        {
            if (waitPanel.InvokeRequired)
            {
                waitPanel.BeginInvoke(
                    (MethodInvoker)delegate()
                    {
                        // Fills the bar outright, however many increments were made.
                        waitPanel.Progress.Value = waitPanel.Progress.Maximum;
                    });
                
            }
            else
            {
                waitPanel.Progress.Value = waitPanel.Progress.Maximum;
            }
        }

        
    }
}
