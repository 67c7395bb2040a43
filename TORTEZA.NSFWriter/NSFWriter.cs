namespace TORTEZA.NSFWriter
{
    using TORTEZA.SysMessagingItems;
    using TORTEZA.Writer;
    using TORTEZA.Writer.SysWriterCommon;
    using System;

    /// <summary>
    /// A writer of mailbox items into NSF databases. CreateWriter starts one; its events report
    /// each item written or failed, a full drive and a folder renamed for a long path.
    /// </summary>
    public abstract class NSFWriter
    {
        public event ExportSuccess OnExportSuccess;
        public event ExportFailure OnExportFailure;
        public event Action OnExportDriveFull;
        public event ExportFileNameChanged OnLongPathToExport;

        /// <summary>
        /// Loads the Notes session that all writers share, then returns a writer on
        /// p_objCreateParam.p_strPath. Throws NSFWriterException when Notes is not installed or
        /// the path is null.
        /// </summary>
        public static NSFWriter CreateWriter(CreateWriterParams p_objCreateParam)
        {
            LN8_5Writer.loadDominoAssembly();
            return new LN8_5Writer(p_objCreateParam);
        }

        public abstract bool AddFolder(Folder p_objFolder);

        public abstract bool AddItem(Folder p_objFolder, CreateParams p_objParams);

        public abstract bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems);

        public abstract bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams);

        public abstract Guid GetWriterID();

        public abstract void Release();

        protected void RaiseOnExportSuccess(ItemInfo p_objItemInfo)
        {
            OnExportSuccess?.Invoke(p_objItemInfo);
        }

        protected void RaiseOnExportFailure(ItemInfo p_objItemInfo)
        {
            OnExportFailure?.Invoke(p_objItemInfo);
        }

        protected void RaiseOnExportDriveFull()
        {
            OnExportDriveFull?.Invoke();
        }

        protected void RaiseOnLongPathToExport(ExportFileInfo p_objEptFileInfo)
        {
            OnLongPathToExport?.Invoke(p_objEptFileInfo);
        }
    }

    public enum NSFErrorCode
    {
        PathNull,
        SessionNull,
        DatabaseNull,
        VersionNull,
    }

    /// <summary>
    /// Its Message is the NSFErrorCode's name.
    /// </summary>
    public class NSFWriterException : Exception
    {
        public NSFWriterException(NSFErrorCode p_objErrorCode) : base(p_objErrorCode.ToString())
        {
        }
    }
}
