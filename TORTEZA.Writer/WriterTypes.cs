using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer
{
    public enum ItemType
    {
        MAIL,
        CALENDER,
        TASK,
        CONTACT,
        CONTACT_GROUP,
        JOURNAL,
    }

    /// <summary>
    /// What a writer reports of one item, written or failed.
    /// </summary>
    public class ItemInfo
    {
        public string FolderPath { get; set; }
        public string ReaderID { get; set; }
        public string ErrorMsg { get; set; }
        public string Subject { get; set; }
        public ItemType Type { get; set; }
        public string EmlPath { get; set; }
    }

    /// <summary>
    /// A folder name the writer changed, and the name it was given instead.
    /// </summary>
    public class ExportFileInfo
    {
        public string OriginalFileName { get; set; }
        public string ChangedFileName { get; set; }
    }

    public delegate void ExportSuccess(ItemInfo p_objItemInfo);

    public delegate void ExportFailure(ItemInfo p_objItemInfo);

    public delegate void ExportFileNameChanged(ExportFileInfo p_objEptFileInfo);

    /// <summary>
    /// A mailbox folder. m_folderPath separates its levels with Path.DirectorySeparatorChar.
    /// </summary>
    public class Folder
    {
        public string m_folderPath;
        public FolderID m_objFolderID = new FolderID();
    }

    public class CreateParams
    {
        public GenericMessageItem objGenericMsgItem;
    }
}

namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>
    /// CREATE always starts a new file, numbered "(n)" when the name is taken; APPEND writes into
    /// the file at the path where it exists.
    /// </summary>
    public enum Mode
    {
        CREATE,
        APPEND,
    }

    /// <summary>
    /// SizeLimit is in bytes: once the file reaches it, the writer goes on in a new numbered file.
    /// 0 sets no limit.
    /// </summary>
    public class CreateWriterParams
    {
        public string p_strPath;
        public Mode objMode;
        public long SizeLimit;
        public bool IsHtml;
    }
}
