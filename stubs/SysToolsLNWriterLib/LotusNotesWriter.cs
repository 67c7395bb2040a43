// Stand-in for the SysToolsLNWriter EML import DLL (Interop.SysToolsLNWriterLib.dll), a native
// COM DLL that is not on these machines. A small working replacement: it imports an EML file,
// parsed by MimeKit, as a Memo document into a folder of a Notes database, through the Domino
// stand-in.
using System;
using System.IO;
using System.Linq;
using Domino;
using MimeKit;

namespace SysToolsLNWriterLib
{
    public interface LotusNotesWriter
    {
        void Initialize(object Server, string DatabasePath, object Password);
        bool AddToView(string FolderName, string EMLPath);
        void DataBaseClose();
        string ErrorMsg { get; }
    }

    public class LotusNotesWriterClass : LotusNotesWriter
    {
        private NotesDatabase m_objDatabase;

        public string ErrorMsg { get; private set; } = "";

        public void Initialize(object Server, string DatabasePath, object Password)
        {
            NotesSession session = new NotesSessionClass();
            session.Initialize(null);
            m_objDatabase = session.GetDatabase("", DatabasePath, false);
        }

        /// <summary>
        /// Returns false, with the reason in ErrorMsg, when the file cannot be imported.
        /// </summary>
        public bool AddToView(string FolderName, string EMLPath)
        {
            string tempFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                MimeMessage message = MimeMessage.Load(EMLPath);
                NotesDocument document = m_objDatabase.CreateDocument();
                document.AppendItemValue("Form", "Memo");
                document.AppendItemValue("Subject", message.Subject);
                document.AppendItemValue("From", message.From.Mailboxes.Select(m => m.Address).ToArray());
                document.AppendItemValue("SendTo", message.To.Mailboxes.Select(m => m.Address).ToArray());
                document.AppendItemValue("CopyTo", message.Cc.Mailboxes.Select(m => m.Address).ToArray());
                document.AppendItemValue("PostedDate", message.Date.LocalDateTime);
                NotesRichTextItem body = document.CreateRichTextItem("Body");
                body.AppendText(message.TextBody ?? message.HtmlBody);
                Directory.CreateDirectory(tempFolder);
                foreach (MimePart part in message.Attachments.OfType<MimePart>())
                {
                    string file = Path.Combine(tempFolder, Path.GetFileName(part.FileName));
                    using (FileStream stream = File.Create(file))
                    {
                        part.Content.DecodeTo(stream);
                    }
                    body.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", file, part.FileName);
                }
                document.Save(true, false, true);
                document.PutInFolder(FolderName, true);
                return true;
            }
            catch (Exception exception)
            {
                ErrorMsg = exception.Message;
                return false;
            }
            finally
            {
                if (Directory.Exists(tempFolder))
                {
                    Directory.Delete(tempFolder, true);
                }
            }
        }

        public void DataBaseClose()
        {
            m_objDatabase = null;
        }
    }
}
