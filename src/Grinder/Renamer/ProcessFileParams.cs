/*
 * Immutable bundle of the inputs that FileRenamer.ProcessFile needs for one file. The constructor
 * stores the values without checks. ProcessFile rejects a null file, and an empty Destination for
 * Move or Copy, and ignores Destination for Rename. It treats NewFileName as a path relative to
 * the chosen folder, which may add subfolders but may not leave that folder.
 */
using System.IO;

namespace Grinder.Renamer
{
    public class ProcessFileParams
    {
        private readonly FileInfo _file;
        private readonly string _newFileName;
        private readonly FileProcessingMode _processingMode;
        private readonly string _destination;
        private readonly bool _overwrite;

        public FileInfo File
        {
            get { return _file; }
        }

        public string NewFileName
        {
            get { return _newFileName; }
        }

        public FileProcessingMode ProcessingMode
        {
            get { return _processingMode; }
        }

        public string Destination
        {
            get { return _destination; }
        }

        public bool Overwrite
        {
            get { return _overwrite; }
        }

        public ProcessFileParams(FileInfo file, string newFileName, FileProcessingMode processingMode,
                                 string destination, bool overwrite)
        {
            _file = file;
            _newFileName = newFileName;
            _processingMode = processingMode;
            _destination = destination;
            _overwrite = overwrite;
        }
    }
}
