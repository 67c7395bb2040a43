using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Xunit;

namespace NSFWriterTests
{
    public class MailTests
    {
        [Fact]
        public void MailWrittenFieldByFieldLandsInItsFolder()
        {
            using (WriterRun run = new WriterRun())
            {
                Mail mail = WriterRun.NewMail("Inbox", "Quarterly figures");
                mail.To = "bob@example.com;carol@example.com";
                Assert.True(run.Writer.AddFolder(WriterRun.NewFolder("Inbox")));
                Assert.True(run.Add("Inbox", mail));

                string text = run.Text();
                Assert.Contains("  Subject = Quarterly figures", text);
                Assert.Contains("  SendTo = bob@example.com; carol@example.com", text);
                Assert.Matches("document [0-9A-F]+ in folder Inbox", text);
                ItemInfo written = Assert.Single(run.Written);
                Assert.Equal("Quarterly figures", written.Subject);
                Assert.Equal(ItemType.MAIL, written.Type);
                Assert.Empty(run.Failed);
            }
        }
    }
}
