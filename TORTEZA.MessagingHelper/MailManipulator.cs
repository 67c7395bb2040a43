using System;
using System.IO;
using System.Linq;
using MimeKit;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Options for filtering attachments while an EML file is read. None is set yet.
    /// </summary>
    public class AttachFilterOptions
    {
    }

    /// <summary>
    /// Reads an EML file into m_objMail.
    /// </summary>
    public class MailManipulator
    {
        public Mail m_objMail = new Mail();

        /// <summary>
        /// Maps the headers, body and attachments of the EML file at p_strEMLPath onto m_objMail,
        /// filed under p_strFolder. Returns false when the file cannot be read as a message.
        /// </summary>
        public bool MailHeaderPropertiesMapping(string p_strEMLPath, string p_strFolder, object p_objReserved, AttachFilterOptions p_objAttachFilterOptions)
        {
            MimeMessage message;
            try
            {
                message = MimeMessage.Load(p_strEMLPath);
            }
            catch (Exception)
            {
                return false;
            }
            m_objMail.m_strFolderPath = p_strFolder;
            m_objMail.Subject = message.Subject;
            m_objMail.SenderEmailAddress = string.Join(";", message.From.Mailboxes.Select(m => m.Address));
            m_objMail.To = string.Join(";", message.To.Mailboxes.Select(m => m.Address));
            m_objMail.CC = string.Join(";", message.Cc.Mailboxes.Select(m => m.Address));
            m_objMail.BCC = string.Join(";", message.Bcc.Mailboxes.Select(m => m.Address));
            m_objMail.SentOn = message.Date.LocalDateTime;
            m_objMail.ReceivedDateTime = message.Date.LocalDateTime;
            m_objMail.CreationTime = message.Date.LocalDateTime;
            m_objMail.Body = message.TextBody ?? message.HtmlBody;
            // MessageImportance counts Low, Normal, High from 0, as Importance does.
            m_objMail.Importance = (int)message.Importance;
            foreach (MimePart part in message.Attachments.OfType<MimePart>())
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    part.Content.DecodeTo(stream);
                    m_objMail.Attachments.Add(new Attachment { FileName = part.FileName, AsArray = stream.ToArray() });
                }
            }
            return true;
        }
    }
}
