using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace PPT_Insert_level_2.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void LabelsTheOfficeFilesOfItsOwnFolder()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            // The dll and its runtimeconfig are copied so "dotnet" can start the program with the
            // temp folder as its own.
            foreach (string file in new[] { "PPT_Insert_level_2.dll", "PPT_Insert_level_2.runtimeconfig.json" })
            {
                File.Copy(Path.Combine(AppContext.BaseDirectory, file), Path.Combine(folder, file));
            }
            // Four Office files should be labelled; the .txt file must stay as it is.
            foreach (string name in new[] { "a.ppt", "b.doc", "c.csv", "d.xls", "e.txt" })
            {
                File.WriteAllText(Path.Combine(folder, name), "");
            }

            // Input is not a console, so the closing ReadKey throws; the renames come before it.
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "PPT_Insert_level_2.dll")
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process program = Process.Start(start))
            {
                program.WaitForExit(60000);
            }

            foreach (string name in new[] { "a.ppt", "b.doc", "c.csv", "d.xls" })
            {
                // Each labelled file must carry the prefix "(Secret Level 2) " before its old
                // name.
                Assert.True(File.Exists(Path.Combine(folder, "(Secret Level 2) " + name)), name);
            }
            Assert.True(File.Exists(Path.Combine(folder, "e.txt")));
            Directory.Delete(folder, true);
        }
    }
}
