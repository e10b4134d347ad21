/*
 * Starts the editor: it installs handlers that show the message of any unhandled exception and let
 * the user quit with Cancel, then runs the main form built around a new AiDesign document.
 */
namespace AiEditor
{
    using System;
    using System.Windows.Forms;
    using AiDesigner;

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(OnThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
            // CatchException sends UI-thread exceptions to the ThreadException handler instead of
            // ending the process, and it has to be set before any window is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            AiDesign document = new AiDesign();
            MainForm mainForm = new MainForm(document);
            Application.Run(mainForm);
        }

        private static void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // OK returns to the message loop, while Cancel closes the forms and ends
            // Application.Run.
            if (MessageBox.Show(e.Exception.Message, "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Handles exceptions that ThreadException does not receive, such as those thrown on non-UI
        /// threads.
        /// </summary>
        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (MessageBox.Show(((Exception) e.ExceptionObject).Message, "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.Cancel)
            {
                Application.Exit();
            }
        }
    }
}
