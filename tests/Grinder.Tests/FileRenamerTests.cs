using System;
using System.IO;
using Grinder.Fb2;
using Grinder.Plugins;
using Grinder.Renamer;
using Xunit;

namespace Grinder.Tests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets its own temp folder, deleted in
    /// Dispose.
    /// </summary>
    public sealed class FileRenamerTests : IDisposable
    {
        /// <summary>
        /// Book elements must sit in this namespace or the reader finds none of them.
        /// </summary>
        private const string Fb2Root = "<FictionBook xmlns=\"http://www.gribuser.ru/xml/fictionbook/2.0\">";

        private readonly DirectoryInfo _folder = Directory.CreateTempSubdirectory();

        public void Dispose()
        {
            _folder.Delete(true);
        }

        private FileInfo AddFile(string name, string content)
        {
            string path = Path.Combine(_folder.FullName, name);
            File.WriteAllText(path, content);
            return new FileInfo(path);
        }

        /// <summary>
        /// Sample files are copied out of the output folder so tests can rename them without
        /// touching the originals.
        /// </summary>
        private FileInfo AddDataFile(string name)
        {
            string path = Path.Combine(_folder.FullName, name);
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", name), path);
            return new FileInfo(path);
        }

        /// <summary>
        /// Builds a renamer the same way Program does, with "_" for invalid characters and the
        /// given find-and-replace rules.
        /// </summary>
        private static string NewName(FileInfo file, string template, int counter, params FindReplaceItem[] rules)
        {
            FileRenamer renamer = new FileRenamer(false);
            renamer.RenamePlugins = PluginManager.RenamePlugins;
            renamer.Template = template;
            renamer.ReplaceInvalidCharsWith = "_";
            renamer.FindReplaceItems = rules;
            return renamer.GetNewName(file, counter);
        }

        [Fact]
        public void CounterAndSubstrFillTheTemplateAndTheExtensionIsKept()
        {
            FileInfo file = AddFile("holiday.txt", "");

            // From "holiday": 5 padded by ### gives "005"; substr:2,99 is cut at the end to
            // "liday"; 0,4 is "holi"; 5,2 is "ay"; ".txt" is added after.
            Assert.Equal("005 liday holi ay.txt", NewName(file, "[###] [substr:2,99] [substr:0,4] [substr:5,2]", 5));
        }

        [Fact]
        public void RulesRunInOrderThenInvalidCharactersAreReplaced()
        {
            FileInfo file = AddFile("a.txt", "");
            FindReplaceItem plain = new FindReplaceItem { Find = "draft", Replace = "v1" };
            FindReplaceItem regex = new FindReplaceItem { Find = @"v(\d)", Replace = "version$1", IsRegexp = true };

            // "draft" becomes "v1", then the regex makes "version1"; only afterwards are ":" and
            // "?" replaced, giving "Report_ version1_".
            Assert.Equal("Report_ version1_.txt", NewName(file, "Report: draft?", 1, plain, regex));
        }

        [Theory]
        [InlineData(FileProcessingMode.Rename)]
        [InlineData(FileProcessingMode.Move)]
        [InlineData(FileProcessingMode.Copy)]
        public void ProcessFileRenamesMovesOrCopiesIntoSubfolders(FileProcessingMode mode)
        {
            FileInfo file = AddFile("old.txt", "text");
            string destination = Path.Combine(_folder.FullName, "out");

            // A name with a subfolder creates "sub" under the target: the file's own folder for
            // Rename, the destination for Move and Copy.
            FileRenamer.ProcessFile(new ProcessFileParams(file, Path.Combine("sub", "new.txt"), mode, destination, false));

            string target = mode == FileProcessingMode.Rename ? _folder.FullName : destination;
            Assert.Equal("text", File.ReadAllText(Path.Combine(target, "sub", "new.txt")));
            // Only Copy leaves the source in place.
            Assert.Equal(mode == FileProcessingMode.Copy, File.Exists(file.FullName));
        }

        [Theory]
        [InlineData(FileProcessingMode.Rename)]
        [InlineData(FileProcessingMode.Move)]
        public void ProcessFileKeepsAFileGivenItsOwnName(FileProcessingMode mode)
        {
            FileInfo file = AddFile("same.txt", "text");

            // Giving a file its own name must neither throw nor lose the content.
            FileRenamer.ProcessFile(new ProcessFileParams(file, "same.txt", mode, _folder.FullName, false));

            Assert.Equal("text", File.ReadAllText(file.FullName));
        }

        [Fact]
        public void ProcessFileRefusesANameOutsideTheFolderAndMoveOrCopyWithoutDestination()
        {
            FileInfo file = AddFile("old.txt", "");
            // A name climbing out with ".." throws ArgumentException; Move with null or Copy with
            // empty destination throws ArgumentNullException.
            string outside = Path.Combine("..", "old.txt");

            Assert.Throws<ArgumentException>(() => FileRenamer.ProcessFile(
                new ProcessFileParams(file, outside, FileProcessingMode.Rename, null, false)));
            Assert.Throws<ArgumentNullException>(() => FileRenamer.ProcessFile(
                new ProcessFileParams(file, "new.txt", FileProcessingMode.Move, null, false)));
            Assert.Throws<ArgumentNullException>(() => FileRenamer.ProcessFile(
                new ProcessFileParams(file, "new.txt", FileProcessingMode.Copy, "", false)));
            // After every refusal the source file is still there.
            Assert.True(File.Exists(file.FullName));
        }

        [Fact]
        public void Fb2TokensComeFromTheBookDescription()
        {
            FileInfo book = AddFile("book.fb2", Fb2Root +
                "<description><title-info><genre>sf</genre><author><first-name>Ivan</first-name>" +
                "<last-name>Petrov</last-name></author><book-title>Stars</book-title><lang>ru</lang>" +
                "<sequence name=\"Space\" number=\"2\"/></title-info>" +
                "<publish-info><year>2001</year></publish-info></description></FictionBook>");

            // No middle-name gives an empty [authormiddle]; "##" pads sequence 2 to "02"; the year
            // comes from publish-info.
            Assert.Equal("Petrov Ivan - Space 02 - Stars (sf, ru, 2001).fb2",
                NewName(book, "[authorlast] [authorfirst][authormiddle] - [seqname] [seqnum:##] - [title] ([genre], [lang], [publishyear])", 1));
        }

        [Fact]
        public void Fb2WithoutDescriptionIsRefused()
        {
            FileInfo book = AddFile("book.fb2", Fb2Root + "<body/></FictionBook>");

            // A book without a description element throws FictionBookParseException instead of
            // giving empty tokens.
            Assert.Throws<FictionBookParseException>(() => NewName(book, "[title]", 1));
        }

        [Fact]
        public void JpegTokensComeFromExif()
        {
            FileInfo photo = AddDataFile("photo.jpg");

            // "####" pads ISO 200 to "0200"; "/" in the exposure time is an invalid name
            // character, giving "1_100".
            Assert.Equal("Grinder Test Camera 20240517 52-30-0 0200 1_100.jpg",
                NewName(photo, "[make] [model] [datetimeoriginal:yyyyMMdd] [gpslatitude:D]-[gpslatitude:m]-[gpslatitude:S] [isospeedratings:####] [exposuretime]", 1));
        }

        [Fact]
        public void AudioTokensComeFromTags()
        {
            FileInfo song = AddDataFile("song.mp3");

            Assert.Equal("07 The Band - Opening Song (First Album, 1999, Rock).mp3",
                NewName(song, "[track:##] [artist] - [title] ([album], [year], [genre])", 1));
        }

        [Fact]
        public void VideoTokensGiveTheFrameSize()
        {
            FileInfo clip = AddDataFile("clip.avi");

            Assert.Equal("32x24.avi", NewName(clip, "[width]x[height]", 1));
        }

        [Fact]
        public void HtmlTitleIsDecodedAndTrimmed()
        {
            FileInfo page = AddFile("page.html", "<html><head><TITLE> Tom &amp; Jerry </TITLE></head></html>");

            Assert.Equal("Tom & Jerry.html", NewName(page, "[title]", 1));
        }

        [Fact]
        public void CoreTokensGiveTheOldNameAndFileTimes()
        {
            FileInfo file = AddFile("notes.txt", "");
            // A new FileInfo is passed below because the first one may have cached the old time.
            File.SetLastWriteTime(file.FullName, new DateTime(2020, 1, 2));

            Assert.Equal("notes 2020-01-02.txt", NewName(new FileInfo(file.FullName), "[name] [modified:yyyy-MM-dd]", 1));
        }

        [Fact]
        public void EveryPluginHasItsIcon()
        {
            // Every plugin icon must be 16 pixels wide.
            Assert.All(PluginManager.RenamePlugins, plugin => Assert.Equal(16, plugin.Icon.Width));
        }
    }
}
