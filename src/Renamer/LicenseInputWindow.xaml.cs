/*
 * Provides a modal dialog that asks for a license key, activates it through the native license
 * manager and reports the result in message boxes. The constructor shows an optional custom
 * message and focuses the key box on load. Activate trims the key and rejects empty input. It then
 * awaits ActivateLicenseAsync while SetActivationInProgress disables every input, and the
 * _isActivating flag makes OnClosing veto any close. On success the flag is cleared before
 * DialogResult is set, so the close goes through. On failure or an exception the controls are
 * re-enabled and the key is reselected for correction.
 */
using Rnm.Native.Licensing;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using LicenseManager = Rnm.Native.Licensing.LicenseManager;

namespace Renamer
{
    public partial class LicenseInputWindow : Window
    {
        /// <summary>
        /// Holds the trimmed key from the last Activate click, even if that activation failed; it
        /// is null before any click.
        /// </summary>
        public string LicenseKey { get; private set; }
        private readonly LicenseManager _licenseManager = new LicenseManager();
        /// <summary>
        /// True only while an activation call is pending; OnClosing reads it to block closing.
        /// </summary>
        private bool _isActivating;

        public LicenseInputWindow(string activationMessage = null)
        {
            InitializeComponent();
            // A null or whitespace message leaves the text block's default text in place.
            if (!string.IsNullOrWhiteSpace(activationMessage))
            {
                ActivationMessageTextBlock.Text = activationMessage;
            }
            // Focus is set in Loaded, after the controls are shown, so the key box starts focused
            // with any existing text selected.
            Loaded += (_, _) =>
            {
                LicenseKeyTextBox.Focus();
                LicenseKeyTextBox.SelectAll();
            };
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            TitleBarThemeHelper.Apply(this);
        }

        private async void ActivateButton_Click(object sender, RoutedEventArgs e)
        {
            LicenseKey = LicenseKeyTextBox.Text.Trim();
            if (string.IsNullOrEmpty(LicenseKey))
            {
                MessageBox.Show(this, Program.Text.LicenseInputWindow.Messages.EnterKeyAlert, Program.Text.LicenseInputWindow.Messages.TitleHint, MessageBoxButton.OK, MessageBoxImage.Information);
                LicenseKeyTextBox.Focus();
                return;
            }

            // Declared outside the try so the finally block can tell success from failure; an
            // exception leaves it false.
            var activated = false;
            SetActivationInProgress(true);
            try
            {
                activated = await _licenseManager.ActivateLicenseAsync(LicenseKey);
                if (activated)
                {
                    // Cleared first because setting DialogResult closes the window, and OnClosing
                    // would cancel that close while the flag is set.
                    _isActivating = false;
                    DialogResult = true;
                }
                else
                {
                    MessageBox.Show(this, Program.Text.LicenseInputWindow.Messages.ActivationInvalid, Program.Text.LicenseInputWindow.Messages.ActivationFailed, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, Program.Text.LicenseInputWindow.Messages.ActivationErrorPrefix + ex.Message, Program.Text.LicenseInputWindow.Messages.TitleError, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // On success the controls stay disabled, since the window is already closing.
                if (!activated)
                {
                    SetActivationInProgress(false);
                    LicenseKeyTextBox.Focus();
                    LicenseKeyTextBox.SelectAll();
                }
            }
        }

        private void PasteLicenseKeyButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only checks that the clipboard holds text; the text is not validated as a key
                // here.
                if (!Clipboard.ContainsText())
                {
                    MessageBox.Show(this, Program.Text.LicenseInputWindow.Messages.ClipboardNoValidKey, Program.Text.LicenseInputWindow.Messages.TitlePasteReminder, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                // Trimmed the same way Activate trims typed input, with the caret moved to the
                // end.
                LicenseKeyTextBox.Text = Clipboard.GetText().Trim();
                LicenseKeyTextBox.CaretIndex = LicenseKeyTextBox.Text.Length;
                LicenseKeyTextBox.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, Program.Text.LicenseInputWindow.Messages.ReadClipboardFailedPrefix + ex.Message, Program.Text.LicenseInputWindow.Messages.TitleReadClipboardFailed, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Toggles every input together, so no second activation, edit or exit can start during a
        /// pending call.
        /// </summary>
        private void SetActivationInProgress(bool inProgress)
        {
            _isActivating = inProgress;
            LicenseKeyTextBox.IsEnabled = !inProgress;
            PasteLicenseKeyButton.IsEnabled = !inProgress;
            ExitButton.IsEnabled = !inProgress;
            ActivateButton.IsEnabled = !inProgress;
            ActivateButton.Content = inProgress ? Program.Text.LicenseInputWindow.Buttons.Cancel : Program.Text.LicenseInputWindow.Buttons.Exit;
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Vetoes every close path, including the title-bar button, while activation runs.
            if (_isActivating)
            {
                e.Cancel = true;
                return;
            }

            base.OnClosing(e);
        }

        private void BuyLicenseLink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute hands the URI to the system's default handler instead of starting it
            // as an executable.
            Process.Start(new ProcessStartInfo
            {
                FileName = e.Uri.AbsoluteUri,
                UseShellExecute = true
            });
            e.Handled = true;
        }
    }
}
