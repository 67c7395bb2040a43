/*
 * Builds a writer in CREATE mode on the full path of the first argument and adds an Inbox folder.
 * It then adds one Mail per remaining argument, each pointing at that EML file, and releases the
 * writer. The exit code is 2 for fewer than two arguments, 1 when the failure handler counted any
 * failure, and 0 otherwise.
 */
using System;
using System.IO;
using TORTEZA.NSFWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

namespace Example
{
    /// <summary>
    /// Writes EML files as mails into the Inbox of a new NSF file:
    /// Example.exe &lt;destination.nsf&gt; &lt;file.eml&gt;...
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Example.exe <destination.nsf> <file.eml>...");
                return 2;
            }
            CreateWriterParams createParams = new CreateWriterParams();
            createParams.p_strPath = Path.GetFullPath(args[0]);
            createParams.objMode = Mode.CREATE;
            NSFWriter writer = NSFWriter.CreateWriter(createParams);
            int failures = 0;
            writer.OnExportSuccess += info => Console.WriteLine("written: " + info.EmlPath + " into " + info.FolderPath);
            // The handlers are attached before any AddItem call, so failures raised while adding
            // items reach this counter.
            writer.OnExportFailure += info =>
            {
                failures++;
                Console.WriteLine("failed: " + info.EmlPath + ": " + info.ErrorMsg);
            };
            Folder inbox = new Folder();
            inbox.m_folderPath = "Inbox";
            writer.AddFolder(inbox);
            for (int i = 1; i < args.Length; i++)
            {
                Mail mail = new Mail();
                mail.m_strFolderPath = inbox.m_folderPath;
                // Setting the EML path makes the writer build the mail from that file rather than
                // from its empty fields.
                mail.m_strEMLFilePath = Path.GetFullPath(args[i]);
                CreateParams itemParams = new CreateParams();
                itemParams.objGenericMsgItem = mail;
                writer.AddItem(inbox, itemParams);
            }
            writer.Release();
            return failures == 0 ? 0 : 1;
        }
    }
}
