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
            List<string> renamedFiles = new List<string>();

            try
            {
                foreach (string filePath in selectedFiles)
                {
                    string directory = Path.GetDirectoryName(filePath);
                    string extension = Path.GetExtension(filePath);

                    // Numbers follow the dialog's FileNames order, so "1" goes to whichever path comes
                    // first there.
                    string newName = fileNumber.ToString();
                    fileNumber++;
                    string newPath = Path.Combine(directory, newName + extension);

                    // File.Move throws if the target name already exists; the batch stops there and
                    // the files before it keep their new names.
                    File.Move(filePath, newPath);
                    renamedFiles.Add(newPath);
                }

                MessageBox.Show("Files renamed successfully!");
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.Message);
            }

            // The list then holds each file's path as it now stands, for the next click.
            selectedFiles = renamedFiles.Concat(selectedFiles.Skip(renamedFiles.Count)).ToList();
            fileListBox.ItemsSource = selectedFiles;
        }

    private void RenameWithCheckBoxButton_Click(object sender, RoutedEventArgs e)
{
    List<string> renamedFiles = new List<string>();

    try
    {
        foreach (string filePath in selectedFiles)
        {
            string directory = Path.GetDirectoryName(filePath);
            string extension = Path.GetExtension(filePath);
            string nameWithoutExtension = Path.GetFileNameWithoutExtension(filePath);

            // Remove leading zeros from the file name
            // Counts only leading '0' characters, e.g. "0007" gives 4 - 1 = 3; a name made only of
            // zeros trims to empty.
            int leadingZeros = nameWithoutExtension.Length - nameWithoutExtension.TrimStart('0').Length;
            string newName = nameWithoutExtension.TrimStart('0');

            // Put all but one of the removed zeros back in front, so "00012" becomes "0012" and
            // "000" becomes "00"
            if (leadingZeros > 1)
            {
                newName = newName.Insert(0, new string('0', leadingZeros - 1));
            }
            // A name of a single zero has no zero to spare and keeps its name.
            if (newName.Length == 0)
            {
                newName = nameWithoutExtension;
            }

            string newPath = Path.Combine(directory, newName + extension);

            File.Move(filePath, newPath);
            renamedFiles.Add(newPath);
        }

        MessageBox.Show("Files renamed successfully!");
    }
    catch (IOException ex)
    {
        MessageBox.Show(ex.Message);
    }

    selectedFiles = renamedFiles.Concat(selectedFiles.Skip(renamedFiles.Count)).ToList();
    fileListBox.ItemsSource = selectedFiles;
}

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            base.Close();
        }
    }
}
