/*
 * Sends mail through WriterRun in two ways, as items set field by field and as EML files imported
 * from disk, and checks the saved Mail.nsf text, the folder each document is put in and the
 * ItemInfo reported by the writer's events. Other tests cover failures, which come back as a false
 * result plus an OnExportFailure entry without stopping the items that follow; the two
 * AddFolderItems overloads; and rolling over to a numbered mail file once the size limit is
 * reached.
 */
using System;
using System.IO;
using System.Linq;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Xunit;

namespace NSFWriterTests
{
    public class MailTests
    {
        /// <summary>
        /// A minimal plain-text message; {0} is filled with the subject, so each imported document
        /// can be found by it.
        /// </summary>
        private const string EML = "From: alice@example.com\r\nTo: bob@example.com\r\nSubject: {0}\r\n" +
            "Date: Mon, 14 Dec 2026 09:30:00 +0000\r\nMIME-Version: 1.0\r\nContent-Type: text/plain\r\n\r\nHello\r\n";

        /// <summary>
        /// Setting m_strEMLFilePath makes the writer import the file instead of writing fields; the
        /// file is named after the subject and sits in the run folder, which Dispose deletes.
        /// </summary>
        private static Mail NewEmlMail(WriterRun p_objRun, string p_strFolder, string p_strSubject)
        {
            Mail mail = new Mail { m_strFolderPath = p_strFolder, Subject = p_strSubject, m_strEMLFilePath = Path.Combine(p_objRun.Folder, p_strSubject + ".eml") };
            File.WriteAllText(mail.m_strEMLFilePath, string.Format(EML, p_strSubject));
            return mail;
        }

        [Fact]
        public void MailWrittenFieldByFieldCarriesItsItemsAndLandsInItsFolder()
        {
            using (WriterRun run = new WriterRun())
            {
                Mail received = WriterRun.NewMail("Inbox", "Received");
                received.To = "bob@example.com;carol@example.com";
                received.CC = "c@example.com";
                received.BCC = "d@example.com;e@example.com";
                received.SenderEmailAddress = "alice@example.com";
                // Importance 2 and Sensitivity 3 are expected to show as DeliveryPriority H with
                // Importance 1, and as $KeepPrivate and OrgConfidential both set to 1.
                received.Importance = 2;
                received.Sensitivity = 3;
                received.UnRead = true;
                received.ReceivedDateTime = new DateTime(2026, 12, 14, 9, 31, 0);
                received.SentOn = new DateTime(2026, 12, 14, 9, 30, 0);
                // Three attachment bytes, so the embed line can report a size of 3 bytes.
                received.Attachments.Add(new Attachment { FileName = "notes.txt", AsArray = new byte[] { 1, 2, 3 } });
                Mail sent = WriterRun.NewMail("SentItems", "Sent");
                sent.Importance = 0;
                sent.SentOn = new DateTime(2026, 12, 13, 8, 0, 0);
                Mail draft = WriterRun.NewMail("Drafts", "Draft");
                draft.CreationTime = new DateTime(2026, 12, 12, 7, 0, 0);
                Assert.True(run.Add("Inbox", received) && run.Add("SentItems", sent) && run.Add("Drafts", draft));

                string doc = run.Document("Subject = Received");
                // UnRead marks the document header line itself, not an item.
                Assert.Matches("^document [0-9A-F]+ unread", doc);
                foreach (string line in new[] { "SendTo = bob@example.com; carol@example.com", "CopyTo = c@example.com", "BlindCopyTo = d@example.com; e@example.com",
                    "Body (rich text) = Body of Received", "From = alice@example.com", "Form = Memo", "DeliveryPriority = H",
                    "Importance = 1", "$KeepPrivate = 1", "OrgConfidential = 1", "DeliveredDate = 2026-12-14 09:31:00",
                    "PostedDate = 2026-12-14 09:30:00", "Attachment (rich text) embeds notes.txt, 3 bytes" })
                {
                    Assert.Contains("  " + line + Environment.NewLine, doc);
                }
                Assert.Contains(" in folder Inbox", doc);

                doc = run.Document("Subject = Sent");
                Assert.Contains("  PostedDate = 2026-12-13 08:00:00", doc);
                Assert.Contains("  DeliveryPriority = L", doc);
                // Sent mail gets no DeliveredDate or privacy items, since those fields were not
                // set, and Importance 0 gives DeliveryPriority L.
                Assert.DoesNotContain("DeliveredDate", doc);
                Assert.DoesNotContain("$KeepPrivate", doc);
                doc = run.Document("Subject = Draft");
                // A draft is dated by its CreationTime in ComposedDate and DisplayDate and has no
                // PostedDate.
                Assert.Contains("  ComposedDate = 2026-12-12 07:00:00", doc);
                Assert.Contains("  DisplayDate = 2026-12-12 07:00:00", doc);
                Assert.DoesNotContain("PostedDate", doc);
                // Written events arrive in the order the items were added.
                Assert.Equal(new[] { "Received", "Sent", "Draft" }, run.Written.Select(info => info.Subject));
                Assert.All(run.Written, info => Assert.Equal(ItemType.MAIL, info.Type));
                Assert.Empty(run.Failed);
            }
        }

        [Fact]
        public void MailFromAnEmlFileLandsInTheFolderAddFolderMade()
        {
            using (WriterRun run = new WriterRun())
            {
                string sep = Path.DirectorySeparatorChar.ToString();
                foreach (string folder in new[] { "Sent", WriterRun.DeepPath })
                {
                    // The subject records the folder's length: "From 4" for Sent, and "From 159"
                    // for DeepPath (five 30-character levels, four separators, one more separator
                    // and Leaf).
                    Mail mail = NewEmlMail(run, folder, "From " + folder.Length);
                    // The folder is made before the item, so the EML document lands in the folder
                    // name that AddFolder chose.
                    Assert.True(run.Writer.AddFolder(WriterRun.NewFolder(folder)));
                    Assert.True(run.Add(folder, mail));
                    Assert.Equal(mail.m_strEMLFilePath, run.Written.Last().EmlPath);
                }
                // The document is put in the folder names AddFolder wrote, Sent Mail and
                // UpdatedFolder plus Leaf, not in the paths the mails carried.
                Assert.Contains(" in folder Sent Mail" + Environment.NewLine, run.Document("Subject = From 4"));
                Assert.Contains(" in folder UpdatedFolder" + sep + "Leaf" + Environment.NewLine, run.Document("Subject = From " + WriterRun.DeepPath.Length));
                // Adding items to folders that AddFolder already made writes no further folder
                // lines.
                Assert.Equal(2, File.ReadAllLines(Path.Combine(run.Folder, "Mail.nsf")).Count(line => line.StartsWith("folder ")));
            }
        }

        [Fact]
        public void AnEmlFileThatCannotBeImportedIsReportedFailed()
        {
            using (WriterRun run = new WriterRun())
            {
                // The EML path points at a file that was never written, so the import fails.
                Mail missing = new Mail { m_strFolderPath = "Inbox", m_strEMLFilePath = Path.Combine(run.Folder, "nothere.eml") };
                Assert.False(run.Add("Inbox", missing));
                // A failed import leaves no document behind.
                Assert.DoesNotContain("document ", run.Text());
                // The writer keeps working after a failure, and the failure entry carries the EML
                // path.
                Assert.True(run.Add("Inbox", NewEmlMail(run, "Inbox", "Imported")));
                Assert.Equal(missing.m_strEMLFilePath, Assert.Single(run.Failed).EmlPath);
                Assert.Equal("Imported", Assert.Single(run.Written).Subject);
            }
        }

        [Fact]
        public void AnItemWhoseWriteThrowsIsReportedFailed()
        {
            using (WriterRun run = new WriterRun())
            {
                // The folder name is trimmed before the EML import: a folder without a path throws.
                Mail mail = NewEmlMail(run, "Inbox", "No folder");
                Assert.False(run.Add(null, mail));
                Assert.Equal("Failed to export", Assert.Single(run.Failed).ErrorMsg);
                Assert.Empty(run.Written);
            }
        }

        [Fact]
        public void BothAddFolderItemsReportEachItemOnItsOwn()
        {
            using (WriterRun run = new WriterRun())
            {
                Folder inbox = WriterRun.NewFolder("Inbox");
                Assert.True(run.Writer.AddFolder(inbox));
                // An EML mail and a null entry after a failed item are still reported written.
                GenericMessageItem[] items = { WriterRun.NewMail("Inbox", "First"), new DistListItem { Subject = "No display name" }, NewEmlMail(run, "Inbox", "Third"), null };
                // One failed item makes the whole call return false, but the other items are still
                // written and each one is reported on its own; the DistListItem without a display
                // name is the one that fails.
                Assert.False(run.Writer.AddFolderItems(inbox, items));
                Assert.Equal(new[] { "First", "Third", null }, run.Written.Select(info => info.Subject));
                Assert.Equal("No display name", Assert.Single(run.Failed).Subject);

                run.Written.Clear();
                run.Failed.Clear();
                // The CreateParams overload is expected to behave the same way and to report the
                // generic failure message.
                CreateParams[] entries = items.Select(item => new CreateParams { objGenericMsgItem = item }).ToArray();
                Assert.False(run.Writer.AddFolderItems(inbox, entries));
                Assert.Equal(new[] { "First", "Third", null }, run.Written.Select(info => info.Subject));
                Assert.Equal("Failed to export", Assert.Single(run.Failed).ErrorMsg);
                // With no failing item, the call returns true.
                Assert.True(run.Writer.AddFolderItems(inbox, entries.Take(1).ToArray()));
            }
        }

        [Fact]
        public void AtTheSizeLimitTheNextItemGoesIntoANumberedFile()
        {
            // A 400-byte size limit, which one mail with a 100-character padded subject is
            // expected to use up.
            using (WriterRun run = new WriterRun("Mail.nsf", TORTEZA.Writer.SysWriterCommon.Mode.CREATE, 400))
            {
                Folder inbox = WriterRun.NewFolder("Inbox");
                Assert.True(run.Writer.AddFolder(inbox));
                Assert.True(run.Add("Inbox", WriterRun.NewMail("Inbox", "Fills the file" + new string('.', 100))));
                // The names and journal files roll over on their own size, not the mail file's.
                JournalItem journal = new JournalItem { Subject = "Journal after the limit" };
                // Both journal entries and both contacts are expected in the single journal and
                // names files, with none rolled over.
                Assert.True(run.Writer.AddFolderItems(WriterRun.NewFolder("Diary"), new GenericMessageItem[] { journal, new JournalItem { Subject = "Also" } }));
                Assert.True(run.Writer.AddFolderItems(WriterRun.NewFolder("Contacts"), new GenericMessageItem[] { new ContactItem { FirstName = "Carol" }, new ContactItem { FirstName = "Dan" } }));
                // This mail is the first to find the mail file full, so it and its folder go into
                // Mail(1).nsf.
                Assert.True(run.Add(WriterRun.DeepPath, NewEmlMail(run, WriterRun.DeepPath, "Goes on")));

                Assert.Contains("  Subject = Fills the file", run.Text());
                Assert.Contains("  Subject = Journal after the limit", run.Text("Mail_Journal.nsf"));
                Assert.False(File.Exists(Path.Combine(run.Folder, "Mail_Journal(1).nsf")));
                Assert.Contains("  Subject = Also", run.Text("Mail_Journal.nsf"));
                Assert.Contains("  FirstName = Dan", run.Text("Mail_Names.nsf"));
                string sep = Path.DirectorySeparatorChar.ToString();
                Assert.Contains(" in folder UpdatedFolder" + sep + "Leaf", run.Document("Subject = Goes on", "Mail(1).nsf"));
                // Mail(1).nsf gets only the folder its item needed; Inbox is not copied over from
                // Mail.nsf.
                string[] folders = File.ReadAllLines(Path.Combine(run.Folder, "Mail(1).nsf")).Where(line => line.StartsWith("folder ")).ToArray();
                Assert.Equal(new[] { "folder UpdatedFolder" + sep + "Leaf" }, folders);
                Assert.DoesNotContain("Goes on", run.Text());
            }
        }

        [Fact]
        public void AnItemWhoseFileCannotBeMadeIsReportedFailed()
        {
            // A 200-byte limit is reached by the first mail, so the next mail needs Mail(1).nsf.
            using (WriterRun run = new WriterRun("Mail.nsf", TORTEZA.Writer.SysWriterCommon.Mode.CREATE, 200))
            {
                Assert.True(run.Writer.AddFolder(WriterRun.NewFolder("Inbox")));
                Assert.True(run.Add("Inbox", WriterRun.NewMail("Inbox", "Fills the file")));
                // None of these files exist yet, so a directory of the same name takes each path
                // and the writer cannot create a file there.
                foreach (string name in new[] { "Mail(1).nsf", "Mail_Names.nsf", "Mail_Journal.nsf" })
                {
                    Directory.CreateDirectory(Path.Combine(run.Folder, name));
                }

                Assert.False(run.Add("Inbox", WriterRun.NewMail("Inbox", "No file for it")));
                Assert.False(run.Add("Contacts", new ContactItem { FirstName = "Carol", LastName = "Jones" }));
                Assert.False(run.Add("Diary", new JournalItem { Subject = "No journal for it" }));
                // Each of the three items is reported failed, and only the first mail is written.
                Assert.Equal(3, run.Failed.Count);
                Assert.Single(run.Written);
            }
        }
    }
}
