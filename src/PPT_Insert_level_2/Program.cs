using System;
using System.IO;

namespace PPT_Insert_level_2
{
    class Program
    {
        static void Main(string[] args)
        {
            // BaseDirectory ends with a directory separator, so plain string concatenation below
            // builds a path inside this folder.
            string folderPath = AppDomain.CurrentDomain.BaseDirectory;
            Console.WriteLine(folderPath);

            DirectoryInfo directory = new DirectoryInfo(folderPath);
            // A three-letter extension pattern also matches longer ones, so .pptx, .docx and .xlsx
            // files are caught too.
            FileInfo[] files = directory.GetFiles("*.ppt");
            foreach (FileInfo file in files)
            {
                // A file that already bears the label keeps its name, so a second run adds none.
                if (file.Name.StartsWith("(Secret Level 2) ")) continue;
                file.MoveTo(folderPath + "(Secret Level 2) " + file.Name);
            }

            FileInfo[] files1 = directory.GetFiles("*.doc");
            foreach (FileInfo file1 in files1)
            {
                if (file1.Name.StartsWith("(Secret Level 2) ")) continue;
                file1.MoveTo(folderPath + "(Secret Level 2) " + file1.Name);
            }


            FileInfo[] files2 = directory.GetFiles("*.csv");
            foreach (FileInfo file2 in files2)
            {
                if (file2.Name.StartsWith("(Secret Level 2) ")) continue;
                file2.MoveTo(folderPath + "(Secret Level 2) " + file2.Name);
            }

            FileInfo[] files3 = directory.GetFiles("*.xls");
            foreach (FileInfo file3 in files3)
            {
                if (file3.Name.StartsWith("(Secret Level 2) ")) continue;
                file3.MoveTo(folderPath + "(Secret Level 2) " + file3.Name);
            }
            Console.WriteLine("Hi Alex, This app is created by Sam Lee^^! Thanks Chris");
            Console.ReadKey();
        }
    }
}
