using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// The kind of a mailbox item. Each item class sets its own value, and the writer switches on
    /// it before casting the item to that class.
    /// </summary>
    public enum IPMClassType
    {
        IPM_MAIL,
        IPM_SCHEDULED,
        IPM_TASK,
        IPM_CONTACT,
        IPM_DISTLIST,
        IPM_JORNAL,
    }

    /// <summary>
    /// The members every mailbox item shares. Importance is read as 0 low, 1 normal, 2 high;
    /// Sensitivity as 0 normal, 1 personal, 2 private, 3 confidential.
    /// </summary>
    public abstract class GenericMessageItem
    {
        public IPMClassType m_objIPMClassType;
        public Hashtable m_objCustomPropertiesHash = new Hashtable();

        public string Subject { get; set; }
        public string Body { get; set; }
        public string SenderEmailAddress { get; set; }
        public int Importance { get; set; } = 1;
        public int Sensitivity { get; set; }
        public DateTime CreationTime { get; set; }
        public string Categories { get; set; }
        /// <summary>
        /// Holds Attachment objects.
        /// </summary>
        public ArrayList Attachments { get; set; } = new ArrayList();

        protected GenericMessageItem(IPMClassType p_objIPMClassType)
        {
            m_objIPMClassType = p_objIPMClassType;
        }
    }

    public class Attachment
    {
        public string FileName { get; set; }
        public byte[] AsArray { get; set; }
    }

    /// <summary>
    /// The id chain that ties a mail and a folder to the mailbox reader they came from.
    /// </summary>
    public class MailboxID
    {
        public string m_strReaderID;
    }

    public class FolderID
    {
        public MailboxID m_objMailboxId = new MailboxID();
    }

    public class MailID
    {
        public FolderID m_objFolderID = new FolderID();
    }
}
