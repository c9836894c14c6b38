using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;

namespace Renamer
{
    public partial class MainWindow : Window
    {
        private List<string> selectedFiles;

        public MainWindow()
        {
            InitializeComponent();
            selectedFiles = new List<string>();
        }

        private void SelectFilesButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = true;

            if (openFileDialog.ShowDialog() == true)
            {
                // Replaces the whole selection rather than adding to it, and the list box shows
                // this same list.
                selectedFiles = openFileDialog.FileNames.ToList();
                fileListBox.ItemsSource = selectedFiles;
            }
        }

        private void RenameButton_Click(object sender, RoutedEventArgs e)
        {
            int fileNumber = 1;

            foreach (string filePath in selectedFiles)
            {
                string directory = Path.GetDirectoryName(filePath);
                string extension = Path.GetExtension(filePath);
                string nameWithoutExtension = Path.GetFileNameWithoutExtension(filePath);

                string newName = "";
                // Numbers follow the dialog's FileNames order, so "1" goes to whichever path comes
                // first there.
                newName = fileNumber.ToString();
                fileNumber++;
                string newPath = Path.Combine(directory, newName + extension);

                // File.Move throws if the target name already exists, leaving earlier files
                // renamed and the list still holding their old paths.
                File.Move(filePath, newPath);
            }

            MessageBox.Show("Files renamed successfully!");
        }

    private void RenameWithCheckBoxButton_Click(object sender, RoutedEventArgs e)
{
    foreach (string filePath in selectedFiles)
    {
        string directory = Path.GetDirectoryName(filePath);
        string extension = Path.GetExtension(filePath);
        string nameWithoutExtension = Path.GetFileNameWithoutExtension(filePath);

        // Remove leading zeros from the file name
        string newName = "";
        // Counts only leading '0' characters, e.g. "0007" gives 4 - 1 = 3; a name made only of
        // zeros trims to empty.
        int leadingZeros = nameWithoutExtension.Length - nameWithoutExtension.TrimStart('0').Length;
        newName = nameWithoutExtension.TrimStart('0');

        // Put all but one of the removed zeros back after the first character
        if (leadingZeros > 1)
        {
            // Insert at index 1 needs newName to be non-empty, so an all-zero name throws here;
            // "00012" becomes "1" then "102".
            newName = newName.Insert(1, new string('0', leadingZeros - 1));
        }

        string newPath = Path.Combine(directory, newName + extension);

        File.Move(filePath, newPath);
    }

    MessageBox.Show("Files renamed successfully!");
}

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }
    }
}
