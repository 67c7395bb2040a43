/*
 * Checks the folder lines AddFolder writes into Mail.nsf for plain, long, deep and escaped paths,
 * and which path it reports through OnLongPathToExport.
 */
using System.IO;
using System.Linq;
using TORTEZA.Writer;
using Xunit;

namespace NSFWriterTests
{
    public class FolderTests
    {
        [Fact]
        public void AddFolderRenamesCutsCollapsesAndReplacesEscapes()
        {
            using (WriterRun run = new WriterRun())
            {
                string sep = Path.DirectorySeparatorChar.ToString();
                string longSegment = new string('s', 70);
                // Expected below: Sent and Drafts gain a Mail suffix, the 70-character segment is
                // cut to 62, DeepPath is replaced, and each %5C, %25 and %2F escape becomes an
                // underscore.
                foreach (string folder in new[] { "Sent", "Drafts", "Inbox" + sep + longSegment, WriterRun.DeepPath, "Tax%5CForms%25Old%2FNew" })
                {
                    Assert.True(run.Writer.AddFolder(WriterRun.NewFolder(folder)));
                }
                // An empty path is refused and adds no folder line.
                Assert.False(run.Writer.AddFolder(WriterRun.NewFolder("")));

                string[] folders = File.ReadAllLines(Path.Combine(run.Folder, "Mail.nsf")).Where(line => line.StartsWith("folder ")).ToArray();
                Assert.Equal(new[]
                {
                    "folder Sent Mail",
                    "folder Drafts Mail",
                    "folder Inbox" + sep + new string('s', 62),
                    "folder UpdatedFolder" + sep + "Leaf",
                    "folder Tax_Forms_Old_New",
                }, folders);
                // Only DeepPath is reported, and both of its names carry a leading separator.
                ExportFileInfo renamed = Assert.Single(run.Renamed);
                Assert.Equal(sep + WriterRun.DeepPath, renamed.OriginalFileName);
                Assert.Equal(sep + "UpdatedFolder" + sep + "Leaf", renamed.ChangedFileName);
            }
        }
    }
}
