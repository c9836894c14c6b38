using System;
using System.IO;
using System.Linq;
using Grinder.Plugins;
using Grinder.Renamer;

namespace Grinder.Example
{
    /// <summary>
    /// Renames, moves or copies the files of a folder after a template of [tokens].
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Exit code 1 means the arguments were too few; 0 is returned only after every file was
        /// handled.
        /// </summary>
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: Grinder.Example FOLDER TEMPLATE [rename|move|copy DESTINATION]");
                return 1;
            }

            // Case is ignored, so "move" and "Move" both parse; an unknown word throws instead of
            // falling back to Rename.
            FileProcessingMode mode = args.Length > 2
                ? (FileProcessingMode)Enum.Parse(typeof(FileProcessingMode), args[2], true)
                : FileProcessingMode.Rename;
            // Null is kept when no destination is given; the tests show Move and Copy then throw
            // ArgumentNullException.
            string destination = args.Length > 3 ? args[3] : null;
            FileRenamer renamer = new FileRenamer(false);
            renamer.RenamePlugins = PluginManager.RenamePlugins;
            renamer.Template = args[1];
            renamer.ReplaceInvalidCharsWith = "_";

            int counter = 1;
            // Files are sorted by name so the counter follows name order, from 1 upwards.
            foreach (FileInfo file in new DirectoryInfo(args[0]).GetFiles().OrderBy(f => f.Name))
            {
                string newName = renamer.GetNewName(file, counter++);
                Console.WriteLine("{0} -> {1}", file.Name, newName);
                FileRenamer.ProcessFile(new ProcessFileParams(file, newName, mode, destination, false));
            }
            return 0;
        }
    }
}
