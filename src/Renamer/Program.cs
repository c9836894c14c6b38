using System;
using System.Windows;

namespace Renamer
{
    public static class Program
    {
        /// <summary>
        /// The licence window comes first; MainWindow runs only once it returns true. Until then
        /// the application shuts down only explicitly, so closing the dialog does not end it early.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var app = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            if (new LicenseInputWindow().ShowDialog() != true)
            {
                return;
            }

            var mainWindow = new MainWindow();
            app.MainWindow = mainWindow;
            app.ShutdownMode = ShutdownMode.OnMainWindowClose;
            app.Run(mainWindow);
        }

        /// <summary>
        /// UI strings, grouped by the window that shows them.
        /// </summary>
        public static class Text
        {
            public static class LicenseInputWindow
            {
                public static class Messages
                {
                    public const string EnterKeyAlert = "Please enter a license key.";
                    public const string TitleHint = "Hint";
                    public const string ActivationInvalid = "The license key is not valid.";
                    public const string ActivationFailed = "Activation failed";
                    public const string ActivationErrorPrefix = "Activation failed with an error: ";
                    public const string TitleError = "Error";
                    public const string ClipboardNoValidKey = "The clipboard holds no license key.";
                    public const string TitlePasteReminder = "Paste";
                    public const string ReadClipboardFailedPrefix = "Could not read the clipboard: ";
                    public const string TitleReadClipboardFailed = "Clipboard error";
                }

                public static class Buttons
                {
                    public const string Cancel = "Cancel";
                    public const string Exit = "Exit";
                }
            }
        }
    }
}
