/*
 * Shows a help window that applies the title-bar theme once its native window exists, and closes
 * from its close button.
 */
using System;
using System.Windows;

namespace Renamer
{
    public partial class HelpWindow : Window
    {
        public HelpWindow()
        {
            InitializeComponent();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // Applied here because the native window handle exists only after source
            // initialization.
            TitleBarThemeHelper.Apply(this);
        }

        private void Close_Click(object sender, RoutedEventArgs e) => Close();
    }
}
