/*
 * Checks starting a writer through WriterRun.Start: the file a CREATE start makes, the numbering
 * used when the name is taken, APPEND reuse of an existing file, the refusal of a null path, and
 * distinct writer IDs.
 */
using System;
using System.IO;
using TORTEZA.NSFWriter;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace NSFWriterTests
{
    public class StartTests
    {
        [Fact]
        public void CreateWriterMakesTheMailFileAndRefusesANullPath()
        {
            using (WriterRun run = new WriterRun())
            {
                // A new mail file is expected to be a copy of mail85.ntf titled Mail.
                Assert.StartsWith("database copied from mail85.ntf", run.Text());
                Assert.Contains("title Mail", run.Text());
            }
            NSFWriterException exception = Assert.Throws<NSFWriterException>(() => WriterRun.Start(null));
            // The exception message is the name of the NSFErrorCode.
            Assert.Equal(NSFErrorCode.PathNull.ToString(), exception.Message);
        }

        [Fact]
        public void CreateNumbersATakenNameFromItsBaseAndAppendReusesTheFile()
        {
            using (WriterRun run = new WriterRun())
            {
                string mailFile = Path.Combine(run.Folder, "Mail.nsf");
                WriterRun.Start(mailFile).Release();
                Assert.True(File.Exists(Path.Combine(run.Folder, "Mail(1).nsf")));
                // Numbering starts from the base name, so a CREATE on the taken Mail(1).nsf gives
                // Mail(2).nsf.
                WriterRun.Start(Path.Combine(run.Folder, "Mail(1).nsf")).Release();
                Assert.True(File.Exists(Path.Combine(run.Folder, "Mail(2).nsf")));

                NSFWriter appending = WriterRun.Start(mailFile, Mode.APPEND);
                WriterRun.AddTo(appending, "Inbox", WriterRun.NewMail("Inbox", "Appended"));
                appending.Release();
                Assert.Contains("  Subject = Appended", run.Text());
                // APPEND wrote into Mail.nsf without making a new file, leaving Mail, Mail(1) and
                // Mail(2).
                Assert.Equal(3, Directory.GetFiles(run.Folder, "*.nsf").Length);
            }
        }

        [Fact]
        public void EachWriterHasItsOwnIdAndAStartAfterReleaseWritesAgain()
        {
            using (WriterRun run = new WriterRun())
            {
                NSFWriter second = WriterRun.Start(Path.Combine(run.Folder, "Other.nsf"));
                Assert.NotEqual(Guid.Empty, run.Writer.GetWriterID());
                // Each writer's ID must be set and must differ from every other writer's.
                Assert.NotEqual(run.Writer.GetWriterID(), second.GetWriterID());
                second.Release();

                // After Release, the same file can be opened again and written to.
                NSFWriter third = WriterRun.Start(Path.Combine(run.Folder, "Other.nsf"), Mode.APPEND);
                Assert.True(WriterRun.AddTo(third, "Inbox", WriterRun.NewMail("Inbox", "After release")));
                third.Release();
                Assert.Contains("  Subject = After release", run.Text("Other.nsf"));
            }
        }
    }
}
