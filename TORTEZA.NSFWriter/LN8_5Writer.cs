/*
 * Exports mailbox items into Notes databases through the Domino COM session and a native writer
 * that imports EML files into a named folder. The constructor opens or creates the mail database.
 * AddFolder, AddItem and AddFolderItems normalise folder paths and pass each item to Add, which
 * dispatches on its class type to a write method that fills, saves and files one document. Mail,
 * calendar and task items go to the mail database, contacts and groups to a names database, and
 * journal entries to a journal database. With a size limit set, writes roll over to the next free
 * numbered file. loadDominoAssembly must create the static session before any instance is built.
 */
namespace TORTEZA.NSFWriter
{
    using TORTEZA.MailExaminerCommon;
    using TORTEZA.MessagingHelper;
    using TORTEZA.SysMessagingItems;
    using TORTEZA.Writer;
    using TORTEZA.Writer.SysWriterCommon;
    using Domino;
    using Logger;
    using Microsoft.Win32;
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using SysToolsLNWriterLib;

    /// <summary>
    /// Writer for one export target. Instance state is the three open databases, their current
    /// paths and the native writer bound to the mail file. The logger and the Notes session are
    /// static and shared by every instance. Item-level errors are logged and turned into failure
    /// results or events. On most entry paths NSFWriterException is passed back to the caller.
    /// </summary>
    internal class LN8_5Writer : NSFWriter
    {
        /// <summary>
        /// Backing delegates for the four events below. The event accessors update them with a
        /// compare-and-swap loop. Internal code invokes m_DriveFullHandler and
        /// m_FileNameChangedHandler directly after a null check.
        /// </summary>
        private ExportSuccess m_ExportSuccessHandler;
        private ExportFailure m_ExportFailureHandler;
        private ExportDriveFullInfo m_DriveFullHandler;
        private ExportFileNameChanged m_FileNameChangedHandler;
        /// <summary>
        /// Shared logger, created in the static constructor. Every catch block, including those in
        /// static methods, writes to it without a null check.
        /// </summary>
        public static ExceptionLogger m_objLogFile;
        /// <summary>
        /// Open mode from the creation parameters. Only the constructor's createNSF call reads it,
        /// and there Mode.CREATE forces a new numbered file instead of reopening an existing one.
        /// </summary>
        private TORTEZA.Writer.SysWriterCommon.Mode m_objMode;
        /// <summary>
        /// Single session shared by all instances. It stays null until loadDominoAssembly creates
        /// and tests it. The constructor, createNSF and the folder methods refuse to work while it
        /// is null.
        /// </summary>
        private static NotesSession m_LotusNotesSession;
        /// <summary>
        /// Database for mail, calendar and task documents. createNSF(bool) replaces it when it
        /// opens or creates a file, so after a successful call it refers to the file at
        /// m_DestionationPath.
        /// </summary>
        private NotesDatabase m_MailNotesDatabase;
        /// <summary>
        /// Names database for contacts and contact groups. createNameNSF creates it on the first
        /// such item and replaces it when the names file reaches the size limit.
        /// </summary>
        private NotesDatabase m_NamesNotesDatabase;
        /// <summary>
        /// Journal database. createJournalNSF creates it on the first journal item and replaces it
        /// when the journal file reaches the size limit.
        /// </summary>
        private NotesDatabase m_JornalNotesDatabase;
        /// <summary>
        /// Path of the current mail file. createNSF rewrites it to a numbered name on rollover, or
        /// when Mode.CREATE finds the file present. Its directory also locates the names and
        /// journal files and the temporary Attach folder for attachments.
        /// </summary>
        private string m_DestionationPath;
        /// <summary>
        /// Path of the current names file, null until createNameNSF first runs. checkSize returns
        /// false for a null path because File.Exists(null) is false, so the first contact only
        /// opens the database and never triggers a rollover.
        /// </summary>
        private string m_NamesPath;
        /// <summary>
        /// Path of the current journal file, set by createJournalNSF. It is null before the first
        /// journal item, and checkSize treats that as not full.
        /// </summary>
        private string m_JournalPath;
        /// <summary>
        /// Base name used to build numbered and side files, with the extension and everything from
        /// the last "(" removed. Example: "D:\Out\Box(2).nsf" gives "Box". Rollovers then try
        /// "Box(1).nsf", "Box(2).nsf" and so on, and the side files are "Box_Names.nsf" and
        /// "Box_Journal.nsf".
        /// </summary>
        private string m_NSFFile;
        /// <summary>
        /// Read only by writeEMLtoNSF. When true, the EML file is imported through its own native
        /// writer instance; otherwise it is parsed into a Mail object and written as a document.
        /// </summary>
        private bool m_IsHTML;
        /// <summary>
        /// Size limit in bytes, compared with FileInfo.Length by checkSize. A value of 0 turns
        /// rollover off, which is why every caller tests it before calling checkSize.
        /// </summary>
        private long m_Size;
        private int m_Count;
        /// <summary>
        /// Identifier returned by GetWriterID; each instance gets a new GUID.
        /// </summary>
        private Guid m_guid;
        private static Hashtable m_WriterIDTable;
        /// <summary>
        /// Native COM writer used for EML imports. Whenever createNSF opens or replaces the mail
        /// database, it closes this writer, creates a new one and initialises it with the current
        /// mail path. Imports therefore follow rollovers.
        /// </summary>
        private LotusNotesWriter m_LNWriter;

        public event ExportSuccess OnExportSuccess1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Lock-free subscribe. The accessor takes a snapshot, builds the combined
                // delegate, and stores it only if the field still holds the snapshot.
                // CompareExchange returns the value it found, so a concurrent change makes the
                // loop retry with that newer value. Delegates are immutable, so a failed attempt
                // leaves nothing to undo.
                ExportSuccess current = this.m_ExportSuccessHandler;
                ExportSuccess right;
                do
                {
                    right = current;
                    ExportSuccess objA = (ExportSuccess) Delegate.Combine(right, value);
                    current = Interlocked.CompareExchange<ExportSuccess>(ref this.m_ExportSuccessHandler, objA, right);
                }
                while (current != right);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Removal uses the same retry loop with Delegate.Remove. Removing a handler that
                // is not subscribed leaves the list unchanged, and removing the last one sets the
                // field to null.
                ExportSuccess current = this.m_ExportSuccessHandler;
                ExportSuccess right;
                do
                {
                    right = current;
                    ExportSuccess objA = (ExportSuccess) Delegate.Remove(right, value);
                    current = Interlocked.CompareExchange<ExportSuccess>(ref this.m_ExportSuccessHandler, objA, right);
                }
                while (current != right);
            }
        }

        public event ExportFailure OnExportFailure
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                ExportFailure current = this.m_ExportFailureHandler;
                ExportFailure right;
                do
                {
                    right = current;
                    ExportFailure objB = (ExportFailure) Delegate.Combine(right, value);
                    current = Interlocked.CompareExchange<ExportFailure>(ref this.m_ExportFailureHandler, objB, right);
                }
                while (current != right);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                ExportFailure current = this.m_ExportFailureHandler;
                ExportFailure right;
                do
                {
                    right = current;
                    ExportFailure objB = (ExportFailure) Delegate.Remove(right, value);
                    current = Interlocked.CompareExchange<ExportFailure>(ref this.m_ExportFailureHandler, objB, right);
                }
                while (current != right);
            }
        }

        /// <summary>
        /// Raised directly from Add and createNSF when a Notes error message contains "Insufficient
        /// disk space". The constructor subscribes a handler that forwards it to the base class.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                ExportDriveFullInfo current = this.m_DriveFullHandler;
                ExportDriveFullInfo right;
                do
                {
                    right = current;
                    ExportDriveFullInfo objA = (ExportDriveFullInfo) Delegate.Combine(right, value);
                    current = Interlocked.CompareExchange<ExportDriveFullInfo>(ref this.m_DriveFullHandler, objA, right);
                }
                while (current != right);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                ExportDriveFullInfo current = this.m_DriveFullHandler;
                ExportDriveFullInfo right;
                do
                {
                    right = current;
                    ExportDriveFullInfo objA = (ExportDriveFullInfo) Delegate.Remove(right, value);
                    current = Interlocked.CompareExchange<ExportDriveFullInfo>(ref this.m_DriveFullHandler, objA, right);
                }
                while (current != right);
            }
        }

        /// <summary>
        /// Raised by AddFolder and CreateOverflowNSF when a folder path over 130 UTF-8 bytes is
        /// replaced with an UpdatedFolder path. It carries the original and changed names, and the
        /// constructor subscribes a forwarder to the base class.
        /// </summary>
        public event ExportFileNameChanged onExportFileNameChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                ExportFileNameChanged current = this.m_FileNameChangedHandler;
                ExportFileNameChanged right;
                do
                {
                    right = current;
                    ExportFileNameChanged objA = (ExportFileNameChanged) Delegate.Combine(right, value);
                    current = Interlocked.CompareExchange<ExportFileNameChanged>(ref this.m_FileNameChangedHandler, objA, right);
                }
                while (current != right);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                ExportFileNameChanged current = this.m_FileNameChangedHandler;
                ExportFileNameChanged right;
                do
                {
                    right = current;
                    ExportFileNameChanged objA = (ExportFileNameChanged) Delegate.Remove(right, value);
                    current = Interlocked.CompareExchange<ExportFileNameChanged>(ref this.m_FileNameChangedHandler, objA, right);
                }
                while (current != right);
            }
        }

        /// <summary>
        /// Copies the creation parameters, then opens or creates the mail database in the requested
        /// mode. It needs loadDominoAssembly to have set the static session; otherwise it throws
        /// NSFWriterException with SessionNull, as it does for a null path. Other exceptions are
        /// logged and swallowed, so construction can finish with m_MailNotesDatabase still null.
        /// The write methods then try createNSF again before each item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LN8_5Writer(TORTEZA.Writer.SysWriterCommon.CreateWriterParams p_objCreateParam)
        {
            try
            {
                this.m_DestionationPath = p_objCreateParam.p_strPath;
                this.m_objMode = p_objCreateParam.objMode;
                this.m_Size = p_objCreateParam.SizeLimit;
                this.m_IsHTML = p_objCreateParam.IsHtml;
                // Subscribing these forwarders makes the handler fields non-null. The drive-full
                // and file-name-changed notices raised inside this class then reach the base class
                // events.
                this.eDriveFullInfo += this.LN8_5Writer_eDriveFullInfo;
                this.onExportFileNameChanged += this.LN8_5Writer_eOnLongPathToExport;
                this.m_guid = Guid.NewGuid();
                // The first database is never treated as a rollover; its numbering depends only on
                // the mode.
                bool p_IsLarger = false;
                try
                {
                    // If the native COM writer cannot be created, RegisterCOMdll copies its files
                    // into the Notes program folder and registers them. m_LNWriter then stays null
                    // until createNSF, called below, creates and initialises a new instance.
                    this.m_LNWriter = new LotusNotesWriterClass();
                }
                catch (Exception)
                {
                    Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Lotus\\Notes\\", "Path", null);
                    RegisterCOMdll("SysToolsLNWriter.dll");
                }
                if (this.m_DestionationPath == null)
                {
                    throw new NSFWriterException(NSFErrorCode.PathNull);
                }
                this.m_NSFFile = Path.GetFileNameWithoutExtension(this.m_DestionationPath);
                // Removes a trailing "(n)" so that reopening a numbered file still numbers from
                // the base name: "Box(3)" becomes "Box". The cut is at the last "(", so "Team
                // (old)" becomes "Team ".
                if (this.m_NSFFile.Contains("("))
                {
                    this.m_NSFFile = this.m_NSFFile.Substring(0, this.m_NSFFile.LastIndexOf("("));
                }
                // Checked here because the createNSF overload below catches its own SessionNull
                // exception and returns null instead of throwing.
                if (m_LotusNotesSession == null)
                {
                    throw new NSFWriterException(NSFErrorCode.SessionNull);
                }
                // With Mode.CREATE and an existing file, the path becomes the next free numbered
                // name. In other modes an existing file is reopened and a missing one is created
                // from the mail template.
                this.m_MailNotesDatabase = this.createNSF(p_IsLarger, this.m_objMode);
            }
            catch (NSFWriterException exception)
            {
                // NSFWriterException goes back to the caller, so a missing path or session aborts
                // creation. Anything else falls to the logging catch below.
                throw exception;
            }
            catch (Exception exception2)
            {
                m_objLogFile.LogError("LN8_5Writer", "LN8_5Writer (constructor)", exception2);
            }
            finally
            {
                p_objCreateParam = null;
            }
        }

        /// <summary>
        /// Forwards the file-name-changed notice to the base class, so its subscribers learn the
        /// renamed folder path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LN8_5Writer_eOnLongPathToExport(ExportFileInfo p_objEptFileInfo)
        {
            base.RaiseOnLongPathToExport(p_objEptFileInfo);
        }

        /// <summary>
        /// Forwards the drive-full notice to the base class. An exception from a base subscriber is
        /// logged here, so it does not escape into the catch blocks of Add or createNSF that raised
        /// the notice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LN8_5Writer_eDriveFullInfo()
        {
            try
            {
                base.RaiseOnExportDriveFull();
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "LN8_5Writer_eDriveFullInfo", exception.Message);
                m_objLogFile.LogError("LN8_5Writer", "LN8_5Writer_eDriveFullInfo", exception.StackTrace);
            }
        }

        /// <summary>
        /// Writes a batch of items into one folder and reports each item through one success or
        /// failure event. A null folder returns true with no events. Each item gets its own
        /// ItemInfo and goes to Add, which reports its outcome through the ref flag. Worked case:
        /// items [mail written, task failing, null] raise success, failure, success, and the method
        /// returns false. An NSFWriterException stops the batch and reaches the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {
            string folderName = null;
            bool f_IsValid = true;
            ItemInfo f_objItemInfo = null;
            bool f_AllValid = true;
            try
            {
                if (p_objFolder == null)
                {
                    return f_IsValid;
                }
                // A null array throws here and lands in the outer catch. The method logs it and
                // returns false without raising any event.
                foreach (GenericMessageItem item in p_objItems)
                {
                    f_objItemInfo = new ItemInfo();
                    // Reset for each item so that one failure does not mark the following items as
                    // failed.
                    f_IsValid = true;
                    try
                    {
                        // Folder path and reader ID are filled before Add, so a failure event
                        // still names the folder. For mail, Add replaces them with the mail's own
                        // folder path and reader ID.
                        folderName = p_objFolder.m_folderPath;
                        f_objItemInfo.FolderPath = folderName;
                        f_objItemInfo.ReaderID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                        // A null item is still reported, as a success. Its ItemInfo carries only
                        // the folder path and reader ID.
                        if (item != null)
                        {
                            this.Add(folderName, ref f_IsValid, ref f_objItemInfo, item);
                        }
                    }
                    catch (NSFWriterException exception)
                    {
                        throw exception;
                    }
                    catch (Exception exception2)
                    {
                        // An exception from the folder properties, such as a null link in the
                        // folder ID chain, marks only this item as failed, and the loop carries
                        // on.
                        f_IsValid = false;
                        m_objLogFile.LogInformation("Executing foreach ->iterating genericmessageitem");
                        m_objLogFile.LogError("LN8_5Writer", "AddFolderItems", exception2);
                    }
                    finally
                    {
                        // The finally block runs after either catch, so every item that entered
                        // the loop produces exactly one event. f_AllValid records that at least
                        // one failure happened.
                        if (f_IsValid)
                        {
                            base.RaiseOnExportSuccess(f_objItemInfo);
                        }
                        else
                        {
                            f_AllValid = false;
                            f_objItemInfo.ErrorMsg = "Failed to export";
                            base.RaiseOnExportFailure(f_objItemInfo);
                        }
                        f_objItemInfo = null;
                    }
                }
            }
            catch (NSFWriterException exception3)
            {
                throw exception3;
            }
            catch (Exception exception4)
            {
                f_IsValid = false;
                m_objLogFile.LogError("LN8_5Writer", "AddFolderItems", exception4);
            }
            finally
            {
                p_objFolder = null;
                p_objItems = null;
            }
            // f_IsValid holds the last item's result, or false after an outer exception.
            // f_AllValid is false after any item failure. True therefore means every item was
            // reported as a success.
            return f_IsValid && f_AllValid;
        }

        /// <summary>
        /// Same per-item flow as the other overload, but each item comes from
        /// CreateParams.objGenericMsgItem. A null folder returns true with no events.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams)
        {
            string folderName = null;
            bool f_IsValid = true;
            ItemInfo f_objItemInfo = null;
            bool f_AllValid = true;
            try
            {
                if (p_objFolder == null)
                {
                    return f_AllValid;
                }
                for (int i = 0; i < p_objParams.Length; i++)
                {
                    f_objItemInfo = new ItemInfo();
                    f_IsValid = true;
                    try
                    {
                        folderName = p_objFolder.m_folderPath;
                        f_objItemInfo.FolderPath = folderName;
                        f_objItemInfo.ReaderID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                        // An entry whose objGenericMsgItem is null is skipped, but it is still
                        // reported as a success.
                        if (p_objParams[i].objGenericMsgItem != null)
                        {
                            this.Add(folderName, ref f_IsValid, ref f_objItemInfo, p_objParams[i].objGenericMsgItem);
                        }
                    }
                    catch (NSFWriterException exception)
                    {
                        throw exception;
                    }
                    catch (Exception exception2)
                    {
                        f_IsValid = false;
                        m_objLogFile.LogInformation("Executing foreach ->iterating genericmessageitem");
                        m_objLogFile.LogError("LN8_5Writer", "AddFolderItems", exception2);
                    }
                    finally
                    {
                        if (f_IsValid)
                        {
                            base.RaiseOnExportSuccess(f_objItemInfo);
                        }
                        else
                        {
                            f_AllValid = false;
                            f_objItemInfo.ErrorMsg = "Failed to export";
                            base.RaiseOnExportFailure(f_objItemInfo);
                        }
                        f_objItemInfo = null;
                    }
                }
            }
            catch (NSFWriterException exception3)
            {
                throw exception3;
            }
            catch (Exception exception4)
            {
                f_IsValid = false;
                m_objLogFile.LogError("LN8_5Writer", "AddFolderItems", exception4);
            }
            finally
            {
                p_objFolder = null;
                p_objParams = null;
            }
            // Unlike the other overload, the result is f_AllValid alone, which only a reported
            // item failure clears. The outer catch changes f_IsValid, which this overload does not
            // return.
            return f_AllValid;
        }

        /// <summary>
        /// Starts a new numbered mail file when the current one has reached the size limit, and
        /// recreates the folder in it so the next item can be filed there. Nothing happens when no
        /// limit is set or the file is still under it. Folder names get the same normalisation as
        /// in AddFolder, including the UpdatedFolder fallback and its notice. All errors are logged
        /// and none reach the caller, so AddItem writes the item either way.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateOverflowNSF(Folder p_objFolder)
        {
            NotesDatabase notesDb = null;
            bool p_IsLarger = false;
            string f_strFolderPath = string.Empty;
            try
            {
                f_strFolderPath = p_objFolder.m_folderPath;
                if (m_LotusNotesSession != null)
                {
                    if (this.m_Size != 0L)
                    {
                        // Measures the current mail file; a missing file counts as not full.
                        p_IsLarger = this.checkSize(this.m_DestionationPath);
                    }
                    if (p_IsLarger)
                    {
                        // createNSF(true) picks the first free "<base>(n).nsf" in the same
                        // directory, creates it from the mail template and rebinds m_LNWriter to
                        // it. The returned database is used here only to enable the folder.
                        notesDb = this.createNSF(p_IsLarger);
                        // Replaces percent-encoded backslash, slash and percent sequences with
                        // underscores. A null folder path comes back as an empty string and is
                        // logged below.
                        f_strFolderPath = this.replaceCharacters(f_strFolderPath);
                        if (!string.IsNullOrEmpty(f_strFolderPath))
                        {
                            try
                            {
                                string fullPath = "";
                                // Leading separators are removed so the split below does not
                                // produce an empty first segment: "\Inbox\Work" becomes
                                // "Inbox\Work".
                                string folderPath = f_strFolderPath.TrimStart(new char[] { Path.DirectorySeparatorChar });
                                // Only a whole path equal to Sent or Drafts, in any letter case,
                                // is renamed. "Sent\Archive" keeps its name.
                                if (folderPath.ToUpper() == "SENT")
                                {
                                    folderPath = "Sent Mail";
                                }
                                if (folderPath.ToUpper() == "DRAFTS")
                                {
                                    folderPath = "Drafts Mail";
                                }
                                // Each segment longer than 64 UTF-8 bytes is cut to its first 62
                                // bytes, so a 70-character ASCII segment keeps its first 62
                                // characters. Every segment is prefixed with a separator, so
                                // "Inbox\Work" builds "\Inbox\Work".
                                foreach (string segment in folderPath.Split(new char[] { Path.DirectorySeparatorChar }))
                                {
                                    byte[] bytes = Encoding.UTF8.GetBytes(segment);
                                    if (bytes.Length > 0x40)
                                    {
                                        string shortSegment = Encoding.UTF8.GetString(bytes, 0, 0x3e);
                                        fullPath = fullPath + Path.DirectorySeparatorChar + shortSegment;
                                    }
                                    else
                                    {
                                        fullPath = fullPath + Path.DirectorySeparatorChar + segment;
                                    }
                                }
                                byte[] pathBytes = Encoding.UTF8.GetBytes(fullPath);
                                // When the whole rebuilt path exceeds 130 bytes, only its last
                                // segment is kept, placed under UpdatedFolder. Example: a 140-byte
                                // path ending in "\Reports" becomes "\UpdatedFolder\Reports" and
                                // is enabled as "UpdatedFolder\Reports".
                                if (pathBytes.Length > 130)
                                {
                                    string updatedPath = Path.DirectorySeparatorChar + "UpdatedFolder" + Path.DirectorySeparatorChar + fullPath.Substring(fullPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                                    notesDb.EnableFolder(updatedPath.TrimStart(new char[] { Path.DirectorySeparatorChar }));
                                    ExportFileInfo eptFileInfo = new ExportFileInfo();
                                    eptFileInfo.OriginalFileName = fullPath;
                                    eptFileInfo.ChangedFileName = updatedPath;
                                    // The constructor subscribed a forwarder, so this notice
                                    // reaches the base class event with the original and changed
                                    // names.
                                    if (this.m_FileNameChangedHandler != null)
                                    {
                                        this.m_FileNameChangedHandler(eptFileInfo);
                                    }
                                }
                                else
                                {
                                    notesDb.EnableFolder(fullPath.TrimStart(new char[] { Path.DirectorySeparatorChar }));
                                }
                            }
                            catch (Exception exception)
                            {
                                m_objLogFile.LogError("LN8_5Writer", "CreateOverflowNSF", exception);
                            }
                        }
                        else
                        {
                            m_objLogFile.LogError("LN8_5Writer", "CreateOverflowNSF", "Folder name is null or empty.");
                        }
                    }
                }
                else
                {
                    m_objLogFile.LogError("LN8_5Writer", "CreateOverflowNSF", "Lotus notes session is null.");
                }
            }
            catch (Exception exception2)
            {
                m_objLogFile.LogError("LN8_5Writer", "CreateOverflowNSF", exception2);
            }
        }

        /// <summary>
        /// Writes one item into a folder, starting a new mail file first if the size limit has been
        /// reached, and raises one success or failure event for it. A null folder or null
        /// parameters return true with no event and no write.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            string folderName = null;
            bool f_IsValid = true;
            ItemInfo f_objItemInfo = null;
            try
            {
                if ((p_objFolder != null) && (p_objParams != null))
                {
                    // The rollover runs before the item is written, so the item and its folder
                    // land in the new file. The write methods still check the size again
                    // themselves.
                    this.CreateOverflowNSF(p_objFolder);
                    f_objItemInfo = new ItemInfo();
                    try
                    {
                        folderName = p_objFolder.m_folderPath;
                        f_objItemInfo.FolderPath = folderName;
                        f_objItemInfo.ReaderID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                        if (p_objParams.objGenericMsgItem != null)
                        {
                            // Add catches its own exceptions, including NSFWriterException from
                            // the write methods, and reports through f_IsValid. The catch blocks
                            // here mainly see errors from the folder properties.
                            this.Add(folderName, ref f_IsValid, ref f_objItemInfo, p_objParams.objGenericMsgItem);
                        }
                    }
                    catch (NSFWriterException exception)
                    {
                        throw exception;
                    }
                    catch (Exception exception2)
                    {
                        f_IsValid = false;
                        m_objLogFile.LogInformation("Executing foreach ->iterating genericmessageitem");
                        m_objLogFile.LogError("LN8_5Writer", "AddItem", exception2);
                    }
                    finally
                    {
                        if (f_IsValid)
                        {
                            base.RaiseOnExportSuccess(f_objItemInfo);
                        }
                        else
                        {
                            f_objItemInfo.ErrorMsg = "Failed to export";
                            base.RaiseOnExportFailure(f_objItemInfo);
                        }
                    }
                }
            }
            catch (NSFWriterException exception3)
            {
                throw exception3;
            }
            catch (Exception exception4)
            {
                f_IsValid = false;
                m_objLogFile.LogError("LN8_5Writer", "AddItem", exception4);
            }
            finally
            {
                p_objFolder = null;
                p_objParams = null;
                f_objItemInfo = null;
            }
            // Reflects Add's result, or false after an exception from the folder properties.
            return f_IsValid;
        }

        /// <summary>
        /// Routes one item to the writer for its class type and fills the ItemInfo with its
        /// subject, type and, for mail and calendar items, the source file path. Mail with an EML
        /// path is imported through the native writer; other mail, and every other type, becomes a
        /// new Notes document. A class type outside the six cases writes nothing and leaves
        /// f_IsValid unchanged, so the caller reports a success. Exceptions are caught here: the
        /// item is marked failed, and a disk-space message also raises the drive-full notice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Add(string f_Folder, ref bool f_IsValid, ref ItemInfo f_objItemInfo, TORTEZA.SysMessagingItems.GenericMessageItem f_objMessageItem)
        {
            Mail objMail = null;
            AppointmentItem objCals = null;
            TaskItem obj_Task = null;
            ContactItem objContacts = null;
            DistListItem objContactGroup = null;
            JournalItem objJournal = null;
            try
            {
                switch (f_objMessageItem.m_objIPMClassType)
                {
                    case TORTEZA.SysMessagingItems.IPMClassType.IPM_MAIL:
                        // For mail, the ItemInfo takes the folder path and reader ID from the mail
                        // itself rather than from the folder passed in.
                        objMail = (Mail)f_objMessageItem;
                        f_objItemInfo.FolderPath = "";
                        f_objItemInfo.ReaderID = "";
                        f_objItemInfo.FolderPath = objMail.m_strFolderPath;
                        f_objItemInfo.ReaderID = objMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                        // Without an EML file, writeMailToNsf writes the mail's fields into a new
                        // document. With one, the file itself is imported.
                        if (string.IsNullOrEmpty(objMail.m_strEMLFilePath))
                        {
                            if ((objMail != null) && !string.IsNullOrEmpty(f_Folder))
                            {
                                f_IsValid = this.writeMailToNsf(objMail, f_Folder);
                            }
                        }
                        else
                        {
                            string fileName = objMail.m_strEMLFilePath;
                            string fullPath = "";
                            // The folder name is normalised exactly as in AddFolder and
                            // CreateOverflowNSF: escaped sequences replaced, Sent/Drafts renamed,
                            // segments cut at 64 bytes, long paths collapsed to UpdatedFolder.
                            // This keeps EML mail landing in the folder those methods created.
                            f_Folder = f_Folder.TrimStart(new char[] { Path.DirectorySeparatorChar });
                            f_Folder = this.replaceCharacters(f_Folder);
                            if (f_Folder.ToUpper() == "SENT")
                            {
                                f_Folder = "Sent Mail";
                            }
                            if (f_Folder.ToUpper() == "DRAFTS")
                            {
                                f_Folder = "Drafts Mail";
                            }
                            foreach (string segment in f_Folder.Split(new char[] { Path.DirectorySeparatorChar }))
                            {
                                byte[] bytes = Encoding.UTF8.GetBytes(segment);
                                if (bytes.Length > 0x40)
                                {
                                    string shortSegment = Encoding.UTF8.GetString(bytes, 0, 0x3e);
                                    fullPath = fullPath + Path.DirectorySeparatorChar + shortSegment;
                                }
                                else
                                {
                                    fullPath = fullPath + Path.DirectorySeparatorChar + segment;
                                }
                            }
                            byte[] pathBytes = Encoding.UTF8.GetBytes(fullPath);
                            if (pathBytes.Length > 130)
                            {
                                string updatedPath = Path.DirectorySeparatorChar + "UpdatedFolder" + Path.DirectorySeparatorChar + fullPath.Substring(fullPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                                // AddToView goes through m_LNWriter, which createNSF bound to the
                                // current mail file. Its boolean result becomes the item's result.
                                // No file-name-changed notice is raised on this route.
                                f_IsValid = this.m_LNWriter.AddToView(updatedPath.TrimStart(new char[] { Path.DirectorySeparatorChar }), fileName);
                            }
                            else
                            {
                                f_IsValid = this.m_LNWriter.AddToView(fullPath.TrimStart(new char[] { Path.DirectorySeparatorChar }), fileName);
                            }
                        }
                        // Filled on both routes. For mail written from its fields, EmlPath carries
                        // the same empty path that chose that route.
                        f_objItemInfo.Subject = objMail.Subject;
                        f_objItemInfo.Type = TORTEZA.Writer.ItemType.MAIL;
                        f_objItemInfo.EmlPath = objMail.m_strEMLFilePath;
                        break;

                    // Appointments go into the mail database. The ItemInfo's EmlPath carries the
                    // appointment's ICS path.
                    case TORTEZA.SysMessagingItems.IPMClassType.IPM_SCHEDULED:
                        objCals = (AppointmentItem)f_objMessageItem;
                        f_IsValid = this.writeCalsToNsf(objCals, f_Folder);
                        f_objItemInfo.Subject = objCals.Subject;
                        f_objItemInfo.Type = TORTEZA.Writer.ItemType.CALENDER;
                        f_objItemInfo.EmlPath = objCals.ICSPath;
                        break;

                    // Tasks are written into the mail database, like appointments.
                    case TORTEZA.SysMessagingItems.IPMClassType.IPM_TASK:
                        obj_Task = (TaskItem)f_objMessageItem;
                        f_IsValid = this.writeTaskToNsf(obj_Task, this.m_DestionationPath, null, f_Folder);
                        f_objItemInfo.Subject = obj_Task.Subject;
                        f_objItemInfo.Type = TORTEZA.Writer.ItemType.TASK;
                        break;

                    // Contacts and contact groups go into the separate names database, which is
                    // created beside the mail file on first use.
                    case TORTEZA.SysMessagingItems.IPMClassType.IPM_CONTACT:
                        objContacts = (ContactItem)f_objMessageItem;
                        f_IsValid = this.writeContactsToNsf(objContacts, this.m_DestionationPath, null, f_Folder);
                        f_objItemInfo.Subject = objContacts.Subject;
                        f_objItemInfo.Type = TORTEZA.Writer.ItemType.CONTACT;
                        break;

                    case TORTEZA.SysMessagingItems.IPMClassType.IPM_DISTLIST:
                        objContactGroup = (DistListItem)f_objMessageItem;
                        f_IsValid = this.writeContactsGroupToNsf(objContactGroup, this.m_DestionationPath, null, f_Folder);
                        f_objItemInfo.Subject = objContactGroup.Subject;
                        f_objItemInfo.Type = TORTEZA.Writer.ItemType.CONTACT_GROUP;
                        break;

                    // Journal entries go into their own journal database.
                    case TORTEZA.SysMessagingItems.IPMClassType.IPM_JORNAL:
                        objJournal = (JournalItem)f_objMessageItem;
                        f_IsValid = this.writeJourToNsf(objJournal, this.m_DestionationPath, null, f_Folder);
                        f_objItemInfo.Subject = objJournal.Subject;
                        f_objItemInfo.Type = TORTEZA.Writer.ItemType.JOURNAL;
                        break;
                }
            }
            catch (Exception exception)
            {
                // NSFWriterException from the write methods, thrown when a database could not be
                // opened, is caught here too. It becomes an item failure instead of reaching
                // AddFolderItems or AddItem.
                f_IsValid = false;
                m_objLogFile.LogError("LN8_5Writer", "Add()", exception);
                // Matching is on message text. Any exception whose message contains "Insufficient
                // disk space" raises the drive-full notice once for this item.
                if (exception.Message.Contains("Insufficient disk space") && (this.m_DriveFullHandler != null))
                {
                    this.m_DriveFullHandler();
                }
            }
        }

        /// <summary>
        /// Creates the folder in the mail database after normalising its name, first moving to a
        /// new numbered file if the size limit has been reached. It returns true only after
        /// EnableFolder succeeds. A null folder, a null session, an empty name or any exception
        /// gives false and a log entry; NSFWriterException is not rethrown here. Without a
        /// rollover, and with a database already open, createNSF reopens the current file and
        /// recreates m_LNWriter on each call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool AddFolder(Folder p_objFolder)
        {
            NotesDatabase notesDb = null;
            string folderPath = null;
            bool f_IsValid = false;
            bool p_IsLarger = false;
            string fullPath = "";
            try
            {
                if (p_objFolder != null)
                {
                    folderPath = p_objFolder.m_folderPath;
                    if (m_LotusNotesSession != null)
                    {
                        if (this.m_Size != 0L)
                        {
                            p_IsLarger = this.checkSize(this.m_DestionationPath);
                        }
                        // The returned database is used here only for EnableFolder; createNSF also
                        // stores it in m_MailNotesDatabase. If it is null, EnableFolder throws,
                        // the inner catch logs it and the result stays false.
                        notesDb = this.createNSF(p_IsLarger);
                        folderPath = this.replaceCharacters(folderPath);
                        if (!string.IsNullOrEmpty(folderPath))
                        {
                            try
                            {
                                fullPath = "";
                                // Same steps as in CreateOverflowNSF: leading separators trimmed,
                                // a whole path of Sent or Drafts renamed, segments over 64 bytes
                                // cut to 62, and each segment prefixed with a separator.
                                folderPath = folderPath.TrimStart(new char[] { Path.DirectorySeparatorChar });
                                if (folderPath.ToUpper() == "SENT")
                                {
                                    folderPath = "Sent Mail";
                                }
                                if (folderPath.ToUpper() == "DRAFTS")
                                {
                                    folderPath = "Drafts Mail";
                                }
                                foreach (string segment in folderPath.Split(new char[] { Path.DirectorySeparatorChar }))
                                {
                                    byte[] bytes = Encoding.UTF8.GetBytes(segment);
                                    if (bytes.Length > 0x40)
                                    {
                                        string shortSegment = Encoding.UTF8.GetString(bytes, 0, 0x3e);
                                        fullPath = fullPath + Path.DirectorySeparatorChar + shortSegment;
                                    }
                                    else
                                    {
                                        fullPath = fullPath + Path.DirectorySeparatorChar + segment;
                                    }
                                }
                                byte[] pathBytes = Encoding.UTF8.GetBytes(fullPath);
                                // Same 130-byte rule as CreateOverflowNSF. The ChangedFileName
                                // sent to listeners keeps its leading separator, while the folder is
                                // enabled without it.
                                if (pathBytes.Length > 130)
                                {
                                    string updatedPath = Path.DirectorySeparatorChar + "UpdatedFolder" + Path.DirectorySeparatorChar + fullPath.Substring(fullPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                                    notesDb.EnableFolder(updatedPath.TrimStart(new char[] { Path.DirectorySeparatorChar }));
                                    ExportFileInfo eptFileInfo = new ExportFileInfo();
                                    eptFileInfo.OriginalFileName = fullPath;
                                    eptFileInfo.ChangedFileName = updatedPath;
                                    if (this.m_FileNameChangedHandler != null)
                                    {
                                        this.m_FileNameChangedHandler(eptFileInfo);
                                    }
                                }
                                else
                                {
                                    notesDb.EnableFolder(fullPath.TrimStart(new char[] { Path.DirectorySeparatorChar }));
                                }
                                // Set only after EnableFolder and the notice have returned. A
                                // failure in either leaves the result false.
                                f_IsValid = true;
                            }
                            catch (Exception exception)
                            {
                                m_objLogFile.LogError("LN8_5Writer", "AddFolder", exception);
                            }
                        }
                        else
                        {
                            f_IsValid = false;
                            m_objLogFile.LogError("LN8_5Writer", "AddFolder", "Folder Name is null or empty.");
                        }
                    }
                    else
                    {
                        f_IsValid = false;
                        m_objLogFile.LogError("LN8_5Writer", "AddFolder", "Lotus notes session is null.");
                    }
                }
                else
                {
                    f_IsValid = false;
                    m_objLogFile.LogError("LN8_5Writer", "AddFolder", "Folder Name is null or empty.");
                }
            }
            catch (NSFWriterException exception2)
            {
                // Unlike the item methods, NSFWriterException is logged and turned into false
                // here.
                f_IsValid = false;
                m_objLogFile.LogError("LN8_5Writer", "AddFolder", exception2);
            }
            catch (Exception exception3)
            {
                f_IsValid = false;
                m_objLogFile.LogError("LN8_5Writer", "AddFolder", exception3);
            }
            finally
            {
                notesDb = null;
                p_objFolder = null;
            }
            return f_IsValid;
        }

        /// <summary>
        /// Returns the GUID created in the constructor, so it stays the same for the life of the
        /// instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Guid GetWriterID()
        {
            return this.m_guid;
        }

        /// <summary>
        /// Closes the native writer, then releases the session and the three databases and clears
        /// their fields. The session is static, so releasing it through one instance leaves every
        /// other instance without a session until loadDominoAssembly runs again. All steps share
        /// one try block: an exception stops the remaining releases and is only logged. On a later
        /// call, fields that are already null are skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Release()
        {
            try
            {
                if (this.m_LNWriter != null)
                {
                    this.m_LNWriter.DataBaseClose();
                    this.m_LNWriter = null;
                }
                if (m_LotusNotesSession != null)
                {
                    // ReleaseComObject throws for objects that are not runtime-callable wrappers,
                    // so it is called only after IsComObject confirms one.
                    if (Marshal.IsComObject(m_LotusNotesSession)) Marshal.ReleaseComObject(m_LotusNotesSession);
                    m_LotusNotesSession = null;
                }
                if (this.m_MailNotesDatabase != null)
                {
                    if (Marshal.IsComObject(this.m_MailNotesDatabase)) Marshal.ReleaseComObject(this.m_MailNotesDatabase);
                    this.m_MailNotesDatabase = null;
                }
                if (this.m_NamesNotesDatabase != null)
                {
                    if (Marshal.IsComObject(this.m_NamesNotesDatabase)) Marshal.ReleaseComObject(this.m_NamesNotesDatabase);
                    this.m_NamesNotesDatabase = null;
                }
                if (this.m_JornalNotesDatabase != null)
                {
                    if (Marshal.IsComObject(this.m_JornalNotesDatabase)) Marshal.ReleaseComObject(this.m_JornalNotesDatabase);
                    this.m_JornalNotesDatabase = null;
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "Release", exception);
            }
        }

        /// <summary>
        /// Imports one EML file into the mail database by one of two routes. Without the HTML
        /// option, MailManipulator parses the file into a Mail object, which writeMailToNsf writes
        /// as a document. With the option, a separate native writer is initialised on the current
        /// mail path; it adds the file to the enabled folder and is then closed and released. Empty
        /// arguments and other failures give false; a missing mail database throws
        /// NSFWriterException to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool writeEMLtoNSF(Mail p_objMail, string p_strEMLPath, string p_strFolder)
        {
            string knownFolderName;
            bool flag = true;
            string folderName = string.Empty;
            bool folderCreated = false;
            MailManipulator manipulator = null;
            Mail mail = null;
            try
            {
                char[] separator = new char[] { '\\' };
                // Splits on backslash with empty entries removed; the last entry is the leaf name.
                // An empty or separator-only path leaves no entries, so the index throws and the
                // method returns false.
                string[] strArray = p_strFolder.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                folderName = strArray[strArray.Length - 1];
                // A path over 120 characters is shortened to its first two segments plus
                // "LongPath": "Top\Inbox\a\b\...\z" becomes "Top\Inbox\LongPath". A long path with
                // only one segment makes the index throw, and the method returns false.
                if (p_strFolder.Length > 120)
                {
                    knownFolderName = strArray[0] + '\\' + strArray[1];
                    p_strFolder = knownFolderName + Path.DirectorySeparatorChar + "LongPath";
                }
                if (!string.IsNullOrEmpty(p_strEMLPath) && !string.IsNullOrEmpty(p_strFolder))
                {
                    LotusNotesWriter writer;
                    if (!this.m_IsHTML)
                    {
                        manipulator = new MailManipulator();
                        AttachFilterOptions objAttachFilterOptions = new AttachFilterOptions();
                        // The mail ID is copied into the manipulator's Mail object before parsing,
                        // so the parsed mail carries the source item's ID.
                        manipulator.m_objMail.m_objMail_ID = p_objMail.m_objMail_ID;
                        flag = manipulator.MailHeaderPropertiesMapping(p_strEMLPath, p_strFolder, null, objAttachFilterOptions);
                        if (flag)
                        {
                            mail = manipulator.m_objMail;
                            if (mail != null)
                            {
                                this.writeMailToNsf(mail, p_strFolder);
                                return flag;
                            }
                            flag = false;
                            m_objLogFile.LogInformation("Mail object  is null");
                            return flag;
                        }
                        flag = false;
                        m_objLogFile.LogInformation("unsuccesfull conversion eml to mail object(sysmesagingitem)");
                        return flag;
                    }
                    m_objLogFile.LogInformation("HTML OPTION CALL TO CPP DLL");
                    // A fresh native writer is used instead of m_LNWriter and released after this
                    // one import, so the instance's own writer stays bound to its file.
                    writer = new LotusNotesWriterClass();
                    m_objLogFile.LogInformation("1");
                    if (this.m_Size != 0L)
                    {
                        m_objLogFile.LogInformation("1");
                        this.checkSize(this.m_DestionationPath);
                    }
                    if (this.m_MailNotesDatabase != null)
                    {
                        m_objLogFile.LogInformation("2");
                        if (folderName.Length > 0x37)
                        {
                            m_objLogFile.LogInformation("3");
                            folderName = "LongFolderName";
                        }
                        m_objLogFile.LogInformation("4");
                        // The folder is enabled in the mail database before the import, with
                        // trailing separators trimmed for both calls. If enabling fails, false is
                        // returned and nothing is imported.
                        folderCreated = this.createFolder(p_strFolder.TrimEnd(new char[] { Path.DirectorySeparatorChar }));
                        m_objLogFile.LogInformation("5");
                        if ((writer != null) && folderCreated)
                        {
                            m_objLogFile.LogInformation("6");
                            writer.Initialize(null, this.m_DestionationPath, null);
                            m_objLogFile.LogInformation("7");
                            writer.AddToView(p_strFolder.TrimEnd(new char[] { Path.DirectorySeparatorChar }), p_strEMLPath);
                            m_objLogFile.LogInformation("8");
                            writer.DataBaseClose();
                            m_objLogFile.LogInformation("9");
                            m_objLogFile.LogInformation("10");
                            m_objLogFile.LogInformation(" " + writer.ErrorMsg);
                            if (Marshal.IsComObject(writer)) Marshal.ReleaseComObject(writer);
                            return flag;
                        }
                        flag = false;
                        m_objLogFile.LogError("LN8_5Writer", "writeEMLtoNSF", " LotusNotesWriter object is null ");
                        return flag;
                    }
                    flag = false;
                    // Rethrown by the catch below: without an open mail database, no import can be
                    // done.
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
                flag = false;
                m_objLogFile.LogInformation("MethodwriteEMLtoNSF parameters are empty or null");
                return flag;
            }
            catch (NSFWriterException exception)
            {
                throw exception;
            }
            catch (Exception exception2)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "writeEMLtoNSF", exception2);
            }
            finally
            {
                manipulator = null;
            }
            return flag;
        }

        /// <summary>
        /// Enables the folder in the mail database; EnableFolder creates it when it does not exist.
        /// Returns false when no database is open or EnableFolder throws; the exception is only
        /// logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool createFolder(string p_strFolder)
        {
            bool flag = false;
            try
            {
                if (this.m_MailNotesDatabase != null)
                {
                    this.m_MailNotesDatabase.EnableFolder(p_strFolder);
                    flag = true;
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "createFolder", exception);
            }
            return flag;
        }

        /// <summary>
        /// Returns the mail database for the current path and rebinds m_LNWriter to it. On a
        /// rollover request, or when the path does not exist, a new database is copied from the
        /// mail template named in the Notes environment. When the file exists but no database is
        /// open, a new numbered file is created instead of writing into the existing one. Otherwise
        /// the existing file is reopened. Errors are logged, a disk-space message raises the
        /// drive-full notice, and whatever database was obtained before the failure is returned
        /// (null if none).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private NotesDatabase createNSF(bool p_IsLarger)
        {
            NotesDatabase MailNotesDatabase = null;
            NotesDatabase database = null;
            string template = null;
            try
            {
                if (m_LotusNotesSession != null)
                {
                    if (p_IsLarger)
                    {
                        // Rollover picks the first name in the series "<dir>\<base>(1).nsf", "(2)"
                        // and so on that does not exist. Example: with "Box.nsf" and "Box(1).nsf"
                        // present, the new file is "Box(2).nsf". The field is cleared first, so a
                        // failure below leaves it null instead of pointing at the full file.
                        int number = 0;
                        this.m_MailNotesDatabase = null;
                        string file = this.m_DestionationPath;
                        string path = Path.GetDirectoryName(this.m_DestionationPath);
                        while (File.Exists(file))
                        {
                            file = path + @"\" + this.m_NSFFile + "(" + ++number + ").nsf";
                        }
                        this.m_DestionationPath = file;
                    }
                    if (!File.Exists(this.m_DestionationPath))
                    {
                        template = m_LotusNotesSession.GetEnvironmentString(CommonMessageLiterals.MailTemplate, true);
                        // CreateCopy copies the template into the new file. The size constant and
                        // the title come from the shared literals.
                        MailNotesDatabase = m_LotusNotesSession.GetDatabase("", template.Trim(), false).CreateCopy("", this.m_DestionationPath, CommonMessageLiterals.Size);
                        MailNotesDatabase.Title = CommonMessageLiterals.NSFTittle;
                        database = MailNotesDatabase;
                        this.m_MailNotesDatabase = database;
                        // The native writer follows the database: the old one is closed, and a new
                        // instance is initialised on the new path. EML imports then go into the
                        // same file as document writes.
                        if (this.m_LNWriter != null)
                        {
                            this.m_LNWriter.DataBaseClose();
                        }
                        this.m_LNWriter = new LotusNotesWriterClass();
                        this.m_LNWriter.Initialize(null, this.m_DestionationPath, null);
                        return database;
                    }
                    // The file exists but nothing is open, for example after a failed constructor.
                    // A new numbered file is created rather than appending to the existing one.
                    if (this.m_MailNotesDatabase == null)
                    {
                        int number = 0;
                        this.m_MailNotesDatabase = null;
                        string file = this.m_DestionationPath;
                        string path = Path.GetDirectoryName(this.m_DestionationPath);
                        while (File.Exists(file))
                        {
                            file = path + @"\" + this.m_NSFFile + "(" + ++number + ").nsf";
                        }
                        this.m_DestionationPath = file;
                        template = m_LotusNotesSession.GetEnvironmentString(CommonMessageLiterals.MailTemplate, true);
                        MailNotesDatabase = m_LotusNotesSession.GetDatabase("", template.Trim(), false).CreateCopy("", this.m_DestionationPath, CommonMessageLiterals.Size);
                        MailNotesDatabase.Title = CommonMessageLiterals.NSFTittle;
                        database = MailNotesDatabase;
                        this.m_MailNotesDatabase = database;
                        if (this.m_LNWriter != null)
                        {
                            this.m_LNWriter.DataBaseClose();
                        }
                        this.m_LNWriter = new LotusNotesWriterClass();
                        this.m_LNWriter.Initialize(null, this.m_DestionationPath, null);
                        return database;
                    }
                    // The file exists and a database is already open. It is opened again by path,
                    // and the native writer is recreated.
                    database = m_LotusNotesSession.GetDatabase("", this.m_DestionationPath, false);
                    this.m_MailNotesDatabase = database;
                    if (this.m_LNWriter != null)
                    {
                        this.m_LNWriter.DataBaseClose();
                    }
                    this.m_LNWriter = new LotusNotesWriterClass();
                    this.m_LNWriter.Initialize(null, this.m_DestionationPath, null);
                    return database;
                }
                m_objLogFile.LogError("LN8_5Writer", "createNSF", "Lotus notes session is null.");
                return database;
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "createNSF", exception);
                if (exception.Message.Contains("Insufficient disk space") && (this.m_DriveFullHandler != null))
                {
                    this.m_DriveFullHandler();
                }
                return database;
            }
        }

        /// <summary>
        /// Constructor-only variant that also honours the open mode. With Mode.CREATE an existing
        /// target is never reused: the first free numbered name is created from the mail template.
        /// In other modes an existing file is reopened and appended to, and a missing one is
        /// created. It leaves m_MailNotesDatabase for the constructor to assign. A null session
        /// throws SessionNull, but the method's own catch logs it and null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private NotesDatabase createNSF(bool p_IsLarger, TORTEZA.Writer.SysWriterCommon.Mode p_NSFFileMode)
        {
            NotesDatabase MailNotesDatabase = null;
            NotesDatabase database = null;
            string template = null;
            try
            {
                if (m_LotusNotesSession != null)
                {
                    if (p_IsLarger)
                    {
                        int number = 0;
                        this.m_MailNotesDatabase = null;
                        string file = this.m_DestionationPath;
                        string path = Path.GetDirectoryName(this.m_DestionationPath);
                        while (File.Exists(file))
                        {
                            file = path + @"\" + this.m_NSFFile + "(" + ++number + ").nsf";
                        }
                        this.m_DestionationPath = file;
                    }
                    if (p_NSFFileMode == TORTEZA.Writer.SysWriterCommon.Mode.CREATE)
                    {
                        // Example: the target "D:\Out\Box.nsf" exists, so CREATE mode writes to
                        // "D:\Out\Box(1).nsf". If the target does not exist, the loop does not run
                        // and the plain name is used.
                        int number = 0;
                        this.m_MailNotesDatabase = null;
                        string file = this.m_DestionationPath;
                        string path = Path.GetDirectoryName(this.m_DestionationPath);
                        while (File.Exists(file))
                        {
                            file = path + @"\" + this.m_NSFFile + "(" + ++number + ").nsf";
                        }
                        this.m_DestionationPath = file;
                        template = m_LotusNotesSession.GetEnvironmentString(CommonMessageLiterals.MailTemplate, true);
                        MailNotesDatabase = m_LotusNotesSession.GetDatabase("", template.Trim(), false).CreateCopy("", this.m_DestionationPath, CommonMessageLiterals.Size);
                        MailNotesDatabase.Title = CommonMessageLiterals.NSFTittle;
                        database = MailNotesDatabase;
                        if (this.m_LNWriter != null)
                        {
                            this.m_LNWriter.DataBaseClose();
                        }
                        this.m_LNWriter = new LotusNotesWriterClass();
                        this.m_LNWriter.Initialize(null, this.m_DestionationPath, null);
                        return database;
                    }
                    if (!File.Exists(this.m_DestionationPath))
                    {
                        template = m_LotusNotesSession.GetEnvironmentString(CommonMessageLiterals.MailTemplate, true);
                        MailNotesDatabase = m_LotusNotesSession.GetDatabase("", template.Trim(), false).CreateCopy("", this.m_DestionationPath, CommonMessageLiterals.Size);
                        MailNotesDatabase.Title = CommonMessageLiterals.NSFTittle;
                        database = MailNotesDatabase;
                        if (this.m_LNWriter != null)
                        {
                            this.m_LNWriter.DataBaseClose();
                        }
                        this.m_LNWriter = new LotusNotesWriterClass();
                        this.m_LNWriter.Initialize(null, this.m_DestionationPath, null);
                        return database;
                    }
                    database = m_LotusNotesSession.GetDatabase("", this.m_DestionationPath, false);
                    if (this.m_LNWriter != null)
                    {
                        this.m_LNWriter.DataBaseClose();
                    }
                    this.m_LNWriter = new LotusNotesWriterClass();
                    this.m_LNWriter.Initialize(null, this.m_DestionationPath, null);
                    return database;
                }
                throw new NSFWriterException(NSFErrorCode.SessionNull);
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "createNSF", exception);
                if (exception.Message.Contains("Insufficient disk space") && (this.m_DriveFullHandler != null))
                {
                    this.m_DriveFullHandler();
                }
                return database;
            }
        }

        /// <summary>
        /// Returns the names database, creating "&lt;dir&gt;\&lt;base&gt;_Names.nsf" from the
        /// "pernames.ntf" template when it is missing. With p_IsLarger, the first free
        /// "&lt;base&gt;_Names(n).nsf" is used instead. An existing file is reopened, not replaced.
        /// The name ignores the mail file's rollover number: with mail at "Box(2).nsf", the names
        /// file is still "Box_Names.nsf". m_NamesPath is updated so later size checks measure the
        /// file in use.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private NotesDatabase createNameNSF(bool p_IsLarger)
        {
            NotesDatabase ContactsDatabase = null;
            NotesDatabase database = null;
            string template = null;
            string file = null;
            string path = null;
            try
            {
                path = Path.GetDirectoryName(this.m_DestionationPath);
                file = path + @"\" + this.m_NSFFile + "_Names.nsf";
                if (m_LotusNotesSession != null)
                {
                    if (p_IsLarger)
                    {
                        int number = 0;
                        this.m_NamesNotesDatabase = null;
                        while (File.Exists(file))
                        {
                            file = path + @"\" + this.m_NSFFile + "_Names(" + ++number + ").nsf";
                        }
                    }
                    this.m_NamesPath = file;
                    if (!File.Exists(file))
                    {
                        m_LotusNotesSession.GetEnvironmentString(CommonMessageLiterals.MailTemplate, true);
                        template = "pernames.ntf";
                        ContactsDatabase = m_LotusNotesSession.GetDatabase("", template, false).CreateCopy("", file, CommonMessageLiterals.Size);
                        ContactsDatabase.Title = CommonMessageLiterals.NSFNamesTittle;
                        database = ContactsDatabase;
                        return database;
                    }
                    database = m_LotusNotesSession.GetDatabase("", file, false);
                    return database;
                }
                // Rethrown past the logging catch, so writeContactsToNsf and then Add receive the
                // missing-session error. Other errors return null, which the caller turns into
                // DatabaseNull.
                throw new NSFWriterException(NSFErrorCode.SessionNull);
            }
            catch (NSFWriterException exception)
            {
                throw exception;
            }
            catch (Exception exception2)
            {
                m_objLogFile.LogError("LN8_5Writer", "createNameNSF", exception2);
                return database;
            }
        }

        /// <summary>
        /// Journal counterpart of createNameNSF. It uses the "notebook8.ntf" template and
        /// "&lt;base&gt;_Journal.nsf", or "&lt;base&gt;_Journal(n).nsf" when rolling over. It
        /// leaves the old field for the caller to overwrite. A null session throws to the caller;
        /// other errors are logged and return null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private NotesDatabase createJournalNSF(bool p_IsLarger)
        {
            NotesDatabase journalDataBase = null;
            NotesDatabase database = null;
            try
            {
                string path = Path.GetDirectoryName(this.m_DestionationPath);
                string file = path + @"\" + this.m_NSFFile + "_Journal.nsf";
                if (m_LotusNotesSession != null)
                {
                    if (p_IsLarger)
                    {
                        int number = 0;
                        while (File.Exists(file))
                        {
                            file = path + @"\" + this.m_NSFFile + "_Journal(" + ++number + ").nsf";
                        }
                    }
                    // Records the file in use, so the size check in writeJourToNsf measures it.
                    this.m_JournalPath = file;
                    if (!File.Exists(file))
                    {
                        string template = "notebook8.ntf";
                        m_LotusNotesSession.GetEnvironmentString(CommonMessageLiterals.JournalTemplate, true);
                        journalDataBase = m_LotusNotesSession.GetDatabase("", template, false).CreateCopy("", file, CommonMessageLiterals.Size);
                        journalDataBase.Title = CommonMessageLiterals.NSFJournalTittle;
                        database = journalDataBase;
                        Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                    }
                    else
                    {
                        database = m_LotusNotesSession.GetDatabase("", file, false);
                    }
                }
                else
                {
                    throw new NSFWriterException(NSFErrorCode.SessionNull);
                }
            }
            catch (NSFWriterException exception)
            {
                throw exception;
            }
            catch (Exception exception2)
            {
                m_objLogFile.LogError("LN8_5Writer", "createJournalNSF", exception2);
            }
            return database;
        }

        /// <summary>
        /// Writes one contact into the names database, rolling the names file over when it is full
        /// and opening it on first use. If it still cannot be opened, the method throws
        /// DatabaseNull, which Add catches. The contact is filed in a folder made from the base
        /// name and the trimmed source path: base "Box" and folder "\Contacts\Friends\" give
        /// "Box\Contacts\Friends".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool writeContactsToNsf(ContactItem p_objContacts, string p_strDestinationPath, string p_strContactsCount, string p_strFolder)
        {
            string replace = "";
            string lastFolderName = "";
            string original = null;
            bool flag = true;
            bool p_IsLarger = false;
            try
            {
                if (this.m_Size != 0L)
                {
                    p_IsLarger = this.checkSize(this.m_NamesPath);
                }
                // The size check reads the names file's length, so the names database rolls over
                // when it is itself full.
                if ((this.m_NamesNotesDatabase == null) || p_IsLarger)
                {
                    this.m_NamesNotesDatabase = this.createNameNSF(p_IsLarger);
                }
                if (this.m_NamesNotesDatabase == null)
                {
                    flag = false;
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
                p_strFolder = p_strFolder.TrimStart(new char[] { Path.DirectorySeparatorChar }).TrimEnd(new char[] { Path.DirectorySeparatorChar });
                // Only contacts get the base-name prefix. Contact groups, tasks, calendar items,
                // mail and journal entries use the trimmed path alone.
                original = this.m_NSFFile + @"\" + p_strFolder;
                if (!string.IsNullOrEmpty(original))
                {
                    lastFolderName = original.Trim(new char[] { Path.DirectorySeparatorChar });
                    replace = this.replaceCharacters(lastFolderName);
                }
                else
                {
                    m_objLogFile.LogInformation("FOLDER PATH EMPTY");
                    flag = false;
                    return flag;
                }
                NotesDocument mailDoc = this.m_NamesNotesDatabase.CreateDocument();
                if (mailDoc != null)
                {
                    flag = this.assigningPropertiesToContactDoc(mailDoc, p_objContacts, replace);
                }
                else
                {
                    m_objLogFile.LogError("LN8_5Writer", "writeContactsToNsf", "Document Null");
                }
            }
            catch (NSFWriterException exception)
            {
                throw exception;
            }
            catch (Exception exception2)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "writeContactsToNsf", exception2);
            }
            return flag;
        }

        /// <summary>
        /// Writes one contact group into the names database, using the same open-or-roll-over steps
        /// as contacts. It is filed under the trimmed path without the base-name prefix. An empty
        /// path after trimming returns false without creating a document.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool writeContactsGroupToNsf(DistListItem p_objContacts, string p_strDestinationPath, string p_strContactsCount, string p_strFolder)
        {
            string replace = "";
            string lastFolderName = "";
            bool flag = true;
            string fullPath = null;
            bool p_IsLarger = false;
            try
            {
                if (this.m_Size != 0L)
                {
                    p_IsLarger = this.checkSize(this.m_NamesPath);
                }
                if ((this.m_NamesNotesDatabase == null) || p_IsLarger)
                {
                    this.m_NamesNotesDatabase = this.createNameNSF(p_IsLarger);
                }
                if (this.m_NamesNotesDatabase == null)
                {
                    flag = false;
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
                p_strFolder = p_strFolder.TrimStart(new char[] { Path.DirectorySeparatorChar }).TrimEnd(new char[] { Path.DirectorySeparatorChar });
                fullPath = p_strFolder;
                if (!string.IsNullOrEmpty(fullPath))
                {
                    lastFolderName = fullPath.Trim(new char[] { Path.DirectorySeparatorChar });
                    replace = this.replaceCharacters(lastFolderName);
                }
                else
                {
                    m_objLogFile.LogInformation("PATH IS EMPTY");
                    flag = false;
                    return flag;
                }
                NotesDocument mailDoc = this.m_NamesNotesDatabase.CreateDocument();
                if (mailDoc != null)
                {
                    flag = this.assigningPropertiesToContactGroupDoc(mailDoc, p_objContacts, replace);
                }
                else
                {
                    m_objLogFile.LogError("LN8_5Writer", "writeContactsGroupToNsf", "Document Null");
                }
            }
            catch (NSFWriterException exception)
            {
                throw exception;
            }
            catch (Exception exception2)
            {
                m_objLogFile.LogError("LN8_5Writer", "writeContactsGroupToNsf", exception2);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Writes one task into the mail database. When the mail file has reached the size limit,
        /// or no mail database is open, createNSF supplies one first. A rollover gives the next
        /// numbered file; with nothing open, an existing file also leads to a new numbered file.
        /// The task is filed under the trimmed folder path, with its percent sequences replaced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool writeTaskToNsf(TaskItem obj_Task, string p_strDestinationPath, string p_strTaskCount, string p_strFolderName)
        {
            string replace = "";
            string lastFolderName = "";
            bool flag = true;
            string fullPath = null;
            bool p_IsLarger = false;
            try
            {
                if (this.m_Size != 0L)
                {
                    p_IsLarger = this.checkSize(this.m_DestionationPath);
                }
                if ((this.m_MailNotesDatabase == null) || p_IsLarger)
                {
                    this.m_MailNotesDatabase = this.createNSF(p_IsLarger);
                }
                if (this.m_MailNotesDatabase == null)
                {
                    flag = false;
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
                p_strFolderName = p_strFolderName.TrimStart(new char[] { Path.DirectorySeparatorChar }).TrimEnd(new char[] { Path.DirectorySeparatorChar });
                fullPath = p_strFolderName;
                if (!string.IsNullOrEmpty(fullPath))
                {
                    lastFolderName = fullPath.Trim(new char[] { Path.DirectorySeparatorChar });
                    replace = this.replaceCharacters(lastFolderName);
                }
                else
                {
                    m_objLogFile.LogInformation("FOLDER PATH EMPTY");
                    flag = false;
                    return flag;
                }
                NotesDocument mailDoc = this.m_MailNotesDatabase.CreateDocument();
                if (mailDoc != null)
                {
                    flag = this.assigningPropertiesToTaskDoc(mailDoc, obj_Task, replace);
                }
                else
                {
                    m_objLogFile.LogError("LN8_5Writer", "writeTaskToNsf", "Document Null");
                }
            }
            catch (NSFWriterException exception)
            {
                throw exception;
            }
            catch (Exception exception2)
            {
                m_objLogFile.LogError("LN8_5Writer", "writeTaskToNsf", exception2);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Uses the same open-or-roll-over steps as tasks, then writes one appointment into the
        /// mail database and files it under the trimmed path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool writeCalsToNsf(AppointmentItem p_objCal, string p_strFolder)
        {
            string replace = "";
            string lastFolderName = null;
            bool flag = true;
            string fullPath = null;
            bool p_IsLarger = false;
            try
            {
                if (this.m_Size != 0L)
                {
                    p_IsLarger = this.checkSize(this.m_DestionationPath);
                }
                if ((this.m_MailNotesDatabase == null) || p_IsLarger)
                {
                    this.m_MailNotesDatabase = this.createNSF(p_IsLarger);
                }
                if (this.m_MailNotesDatabase == null)
                {
                    flag = false;
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
                p_strFolder = p_strFolder.TrimStart(new char[] { Path.DirectorySeparatorChar }).TrimEnd(new char[] { Path.DirectorySeparatorChar });
                fullPath = p_strFolder;
                if (!string.IsNullOrEmpty(fullPath))
                {
                    lastFolderName = fullPath.Trim(new char[] { Path.DirectorySeparatorChar });
                    replace = this.replaceCharacters(lastFolderName);
                }
                else
                {
                    m_objLogFile.LogInformation("path is empty");
                    flag = false;
                    return flag;
                }
                NotesDocument mailDoc = this.m_MailNotesDatabase.CreateDocument();
                if (mailDoc != null)
                {
                    flag = this.assigningPropertiesToCalDoc(mailDoc, p_objCal, replace);
                }
                else
                {
                    m_objLogFile.LogError("LN8_5Writer", "writeCalsToNsf", "Document Null");
                }
            }
            catch (NSFWriterException exception)
            {
                throw exception;
            }
            catch (Exception exception2)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "writeCalsToNsf", exception2);
            }
            return flag;
        }

        /// <summary>
        /// Uses the same steps for journal entries, against the journal database and the journal
        /// file's size. An empty folder path returns false without a log entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool writeJourToNsf(JournalItem p_objJournal, string p_strDestinationPath, string p_strJourCount, string p_strFolder)
        {
            string replace = "";
            string lastFolderName = "";
            string fullPath = null;
            bool flag = true;
            bool p_IsLarger = false;
            try
            {
                if (this.m_Size != 0L)
                {
                    p_IsLarger = this.checkSize(this.m_JournalPath);
                }
                if ((this.m_JornalNotesDatabase == null) || p_IsLarger)
                {
                    this.m_JornalNotesDatabase = this.createJournalNSF(p_IsLarger);
                }
                if (this.m_JornalNotesDatabase == null)
                {
                    flag = false;
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
                p_strFolder = p_strFolder.TrimStart(new char[] { Path.DirectorySeparatorChar }).TrimEnd(new char[] { Path.DirectorySeparatorChar });
                fullPath = p_strFolder;
                if (!string.IsNullOrEmpty(fullPath))
                {
                    lastFolderName = fullPath.Trim(new char[] { Path.DirectorySeparatorChar });
                    replace = this.replaceCharacters(lastFolderName);
                }
                else
                {
                    flag = false;
                    return flag;
                }
                NotesDocument mailDoc = this.m_JornalNotesDatabase.CreateDocument();
                if (mailDoc != null)
                {
                    flag = this.assigningPropertiesToJourDoc(mailDoc, p_objJournal, replace);
                }
                else
                {
                    m_objLogFile.LogError("LN8_5Writer", "writeJourToNsf", "Document Null");
                }
            }
            catch (NSFWriterException exception)
            {
                flag = false;
                throw exception;
            }
            catch (Exception exception2)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "writeJourToNsf", exception2);
            }
            return flag;
        }

        /// <summary>
        /// Writes one mail item as a document in the mail database, after the same
        /// open-or-roll-over steps as tasks. Both the percent-replaced folder name and the trimmed
        /// path go to assigningPropertiesToMailDoc: the first names the folder, and the last
        /// segment of the second chooses which date fields are stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool writeMailToNsf(Mail p_objMail, string p_FolderPath)
        {
            string lastFolderName;
            string replace = string.Empty;
            bool flag = true;
            string fullPath = null;
            bool p_IsLarger = false;
            try
            {
                if (this.m_Size != 0L)
                {
                    p_IsLarger = this.checkSize(this.m_DestionationPath);
                }
                if ((this.m_MailNotesDatabase == null) || p_IsLarger)
                {
                    this.m_MailNotesDatabase = this.createNSF(p_IsLarger);
                }
                if (this.m_MailNotesDatabase == null)
                {
                    flag = false;
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
                // Trimming both ends makes the path's last segment the leaf folder:
                // "\Mailbox\Drafts\" becomes "Mailbox\Drafts".
                p_FolderPath = p_FolderPath.TrimStart(new char[] { Path.DirectorySeparatorChar }).TrimEnd(new char[] { Path.DirectorySeparatorChar });
                fullPath = p_FolderPath;
                if (!string.IsNullOrEmpty(fullPath))
                {
                    lastFolderName = fullPath.Trim(new char[] { Path.DirectorySeparatorChar });
                    replace = this.replaceCharacters(lastFolderName);
                }
                else
                {
                    m_objLogFile.LogInformation("writeMailToNsf() ->PATH IS EMPTY");
                    flag = false;
                    return flag;
                }
                NotesDocument mailDoc = this.m_MailNotesDatabase.CreateDocument();
                if (mailDoc != null)
                {
                    flag = this.assigningPropertiesToMailDoc(mailDoc, p_objMail, replace, p_FolderPath);
                }
                else
                {
                    m_objLogFile.LogError("LN8_5Writer", "writeMailToNsf", "Document Null");
                }
            }
            catch (NSFWriterException exception)
            {
                throw exception;
            }
            catch (Exception exception2)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "writeMailToNsf", exception2);
            }
            return flag;
        }

        /// <summary>
        /// True when the file exists and its length has reached the limit: with m_Size 1,000,000, a
        /// 1,000,000-byte file gives true and a 999,999-byte file gives false. A missing file, a
        /// null path or an error gives false. Callers skip the check when m_Size is 0, since every
        /// existing file would then count as full.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool checkSize(string p_strFile)
        {
            try
            {
                long length = 0L;
                if (File.Exists(p_strFile))
                {
                    FileInfo info = new FileInfo(p_strFile);
                    length = info.Length;
                    if (length >= this.m_Size)
                    {
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "CheckSize", exception);
            }
            return false;
        }

        /// <summary>
        /// Fills a new names-database document as a Person record, then saves and files it. Each
        /// text field goes through assigningPropertiesToMail, which skips empty values. Birthday
        /// and anniversary are left out when equal to DateTime.MinValue. Attachments are embedded
        /// in one rich text item. An empty folder name or a null document returns false without
        /// saving.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool assigningPropertiesToContactDoc(NotesDocument MailDoc, ContactItem p_objContacts, string p_replace)
        {
            NotesRichTextItem item = null;
            bool flag = true;
            try
            {
                if ((MailDoc != null) && !string.IsNullOrEmpty(p_replace))
                {
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonItemLiterals.Form, "Person");
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.FirstName, p_objContacts.FirstName);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.MiddleInitial, p_objContacts.MiddleName);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.LastName, p_objContacts.LastName);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.AltFullName, p_objContacts.NickName);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.Comment, p_objContacts.Body);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.Department, p_objContacts.Department);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.CompanyName, p_objContacts.CompanyName);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.JobTitle, p_objContacts.JobTitle);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.PhoneNumber_6, p_objContacts.PrimaryTelephoneNumber);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficePhoneNumber, p_objContacts.BusinessTelephoneNumber);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficeFaxPhoneNumber, p_objContacts.BusinessFaxNumber);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficeCity, p_objContacts.BusinessAddressCity);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficeZip, p_objContacts.BusinessAddressPostalCode);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficeState, p_objContacts.BusinessAddressState);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficeStreetAddress, p_objContacts.BusinessAddressStreet);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficeCountry, p_objContacts.BusinessAddressCountry);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.PhoneNumber, p_objContacts.PrimaryTelephoneNumber);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.HomePhoneNumber2, p_objContacts.Home2TelephoneNumber);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.HomeFaxPhoneNumber, p_objContacts.HomeFaxNumber);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.City, p_objContacts.HomeAddressCity);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.Country, p_objContacts.HomeAddressCountry);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.Zip, p_objContacts.HomeAddressPostalCode);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.State, p_objContacts.HomeAddressState);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.StreetAddress, p_objContacts.HomeAddressStreet);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OtherCity, p_objContacts.OtherAddressCity);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OtherCountry, p_objContacts.OtherAddressCountry);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OtherZip, p_objContacts.OtherAddressPostalCode);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OtherState, p_objContacts.OtherAddressState);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OtherStreetAddress, p_objContacts.OtherAddressStreet);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.MailAddress, p_objContacts.Email3Address);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.dspEmail1, p_objContacts.Email1Address);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.dspEmail2, p_objContacts.Email2Address);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.MiscPhone1, p_objContacts.Email1Address);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.MiscPhone2, p_objContacts.Email2Address);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.CellPhoneNumber, p_objContacts.MobileTelephoneNumber);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.Spouse, p_objContacts.Spouse);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.ManagerName, p_objContacts.ManagerName);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.AssistantName, p_objContacts.AssistantName);
                    if (p_objContacts.Birthday != DateTime.MinValue)
                    {
                        MailDoc.AppendItemValue(CommonContactsLiterals.BirthdayDate, p_objContacts.Birthday);
                    }
                    if (p_objContacts.Anniversary != DateTime.MinValue)
                    {
                        MailDoc.AppendItemValue(CommonContactsLiterals.AniversryDate, p_objContacts.Anniversary);
                    }
                    if ((p_objContacts.Attachments != null) && (p_objContacts.Attachments.Count > 0))
                    {
                        // Each attachment is written to a temporary "Attach" folder beside the
                        // mail file, embedded from there and then deleted. getAttachmentFilePath
                        // keeps only the file-name part; an invalid name throws, which skips that
                        // attachment. Failures are handled per attachment and logged, and the loop
                        // moves on. A failed byte write is only logged, and the embed is still
                        // tried.
                        item = MailDoc.CreateRichTextItem(CommonItemLiterals.Attachment);
                        for (int i = 0; i < p_objContacts.Attachments.Count; i++)
                        {
                            try
                            {
                                TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)p_objContacts.Attachments[i];
                                string fileName = Path.GetDirectoryName(this.m_DestionationPath);
                                fileName = fileName + Path.DirectorySeparatorChar + "Attach";
                                if (!Directory.Exists(fileName))
                                {
                                    Directory.CreateDirectory(fileName);
                                }
                                fileName = getAttachmentFilePath(fileName, attachment.FileName);
                                byte[] asArray = attachment.AsArray;
                                try
                                {
                                    File.WriteAllBytes(fileName, asArray);
                                }
                                catch (Exception exception)
                                {
                                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToContactDoc", "Exception in write bytes", exception);
                                }
                                item.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", fileName, CommonItemLiterals.Attachment);
                                if (File.Exists(fileName))
                                {
                                    File.Delete(fileName);
                                }
                            }
                            catch (Exception exception2)
                            {
                                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToContactDoc", exception2);
                            }
                        }
                    }
                    // Save takes force, make-response and mark-read flags, so the document is
                    // saved as read. EnableFolder creates the folder when needed before
                    // PutInFolder files the document in it.
                    MailDoc.Save(false, false, true);
                    this.m_NamesNotesDatabase.EnableFolder(p_replace);
                    MailDoc.PutInFolder(p_replace, true);
                    return flag;
                }
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToContactDoc", "DOCUMENT is null OR FOLDERPATH is null");
            }
            catch (Exception exception3)
            {
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToContactDoc", exception3);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Writes a contact group. Type and Form are set to the group literal, the list name comes
        /// from DLName and the display name from the item's custom property table. If that
        /// "DisplayName" entry is null, ToString throws before the save, so nothing is stored and
        /// false is returned. Otherwise the document is saved as read and filed like a contact.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool assigningPropertiesToContactGroupDoc(NotesDocument MailDoc, DistListItem p_objContactGroup, string p_replace)
        {
            bool flag = true;
            try
            {
                if ((MailDoc != null) && !string.IsNullOrEmpty(p_replace))
                {
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonItemLiterals.Type, CommonContactsLiterals.Group);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonItemLiterals.Form, CommonContactsLiterals.Group);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.ListName, p_objContactGroup.DLName);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonContactsLiterals.DisplayName, p_objContactGroup.m_objCustomPropertiesHash["DisplayName"].ToString());
                    MailDoc.Save(false, false, true);
                    this.m_NamesNotesDatabase.EnableFolder(p_replace);
                    MailDoc.PutInFolder(p_replace, true);
                }
                else
                {
                    flag = false;
                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToContactGroupDoc", "DOCUMENT is null OR FOLDERPATH is null");
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToContactGroupDoc", exception);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Writes a task document with subject, rich text body, Form "Task", start and due dates
        /// unless they are MinValue, the sender as From, and importance. Attachments, save and
        /// filing follow the contact writer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool assigningPropertiesToTaskDoc(NotesDocument TaskDoc, TaskItem obj_Task, string p_replace)
        {
            bool flag = true;
            try
            {
                NotesRichTextItem item = null;
                if ((TaskDoc != null) && !string.IsNullOrEmpty(p_replace))
                {
                    TaskDoc = this.assigningPropertiesToMail(TaskDoc, CommonItemLiterals.Subject, obj_Task.Subject);
                    NotesRichTextItem bodyItem = TaskDoc.CreateRichTextItem(CommonItemLiterals.Body);
                    bodyItem.AppendText(obj_Task.Body);
                    TaskDoc = this.assigningPropertiesToMail(TaskDoc, CommonItemLiterals.Form, "Task");
                    if (obj_Task.StartDate != DateTime.MinValue)
                    {
                        TaskDoc.AppendItemValue(CommonItemLiterals.STARTDATE, obj_Task.StartDate);
                    }
                    if (obj_Task.DueDate != DateTime.MinValue)
                    {
                        TaskDoc.AppendItemValue(CommonTaskLiterals.DueDate, obj_Task.DueDate);
                    }
                    if (!string.IsNullOrEmpty(obj_Task.SenderEmailAddress))
                    {
                        TaskDoc.AppendItemValue(CommonItemLiterals.From, obj_Task.SenderEmailAddress);
                    }
                    // Importance 0 is stored as "3" and 2 as "1". Any other value, such as 1, adds
                    // no importance item.
                    if (obj_Task.Importance >= 0)
                    {
                        switch (obj_Task.Importance)
                        {
                            case 0:
                                TaskDoc.AppendItemValue(CommonTaskLiterals.Importance, "3");
                                break;

                            case 2:
                                TaskDoc.AppendItemValue(CommonTaskLiterals.Importance, "1");
                                break;
                        }
                    }
                    if ((obj_Task.Attachments != null) && (obj_Task.Attachments.Count > 0))
                    {
                        item = TaskDoc.CreateRichTextItem(CommonItemLiterals.Attachment);
                        for (int i = 0; i < obj_Task.Attachments.Count; i++)
                        {
                            try
                            {
                                TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)obj_Task.Attachments[i];
                                string fileName = Path.GetDirectoryName(this.m_DestionationPath);
                                fileName = fileName + Path.DirectorySeparatorChar + "Attach";
                                if (!Directory.Exists(fileName))
                                {
                                    Directory.CreateDirectory(fileName);
                                }
                                fileName = getAttachmentFilePath(fileName, attachment.FileName);
                                byte[] asArray = attachment.AsArray;
                                try
                                {
                                    File.WriteAllBytes(fileName, asArray);
                                }
                                catch (Exception exception)
                                {
                                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToTaskDoc", "Exception in write bytes", exception);
                                }
                                item.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", fileName, CommonItemLiterals.Attachment);
                                if (File.Exists(fileName))
                                {
                                    File.Delete(fileName);
                                }
                            }
                            catch (Exception exception2)
                            {
                                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToTaskDoc", exception2);
                            }
                        }
                    }
                    TaskDoc.Save(false, false, true);
                    this.m_MailNotesDatabase.EnableFolder(p_replace);
                    TaskDoc.PutInFolder(p_replace, true);
                }
                else
                {
                    flag = false;
                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToTaskDoc", "Document object is null");
                }
            }
            catch (Exception exception3)
            {
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToTaskDoc", exception3);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Builds a memo from a Mail object: subject, recipient lists, rich text body, sender, Form
        /// and Type Memo, priority and privacy flags, date fields chosen by folder, and
        /// attachments. It then saves and files the document, with the read state deciding how it
        /// is saved. Afterwards the document, the last embedded object and the rich text item are
        /// released.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool assigningPropertiesToMailDoc(NotesDocument MailDoc, Mail p_objMail, string p_replace, string p_strFolder)
        {
            bool flag = true;
            try
            {
                NotesRichTextItem item = null;
                NotesEmbeddedObject embeddedObject = null;
                if ((MailDoc != null) && !string.IsNullOrEmpty(p_replace))
                {
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonItemLiterals.Subject, p_objMail.Subject);
                    if (!string.IsNullOrEmpty(p_objMail.To))
                    {
                        // Recipient strings are split on ';' into multi-value items, so "a@x;b@y"
                        // stores two names. An empty entry, such as the one after a trailing ';',
                        // is stored as well.
                        string[] sendTo = p_objMail.To.Split(new char[] { ';' });
                        MailDoc = this.assigningPropertiesToMail(MailDoc, CommonMailLiterals.SendTo, sendTo);
                    }
                    if (!string.IsNullOrEmpty(p_objMail.BCC))
                    {
                        string[] blindCopyTo = p_objMail.BCC.Split(new char[] { ';' });
                        MailDoc = this.assigningPropertiesToMail(MailDoc, CommonMailLiterals.BlindCopyTo, blindCopyTo);
                    }
                    if (!string.IsNullOrEmpty(p_objMail.CC))
                    {
                        string[] copyTo = p_objMail.CC.Split(new char[] { ';' });
                        MailDoc = this.assigningPropertiesToMail(MailDoc, CommonMailLiterals.CopyTo, copyTo);
                    }
                    NotesRichTextItem bodyItem = MailDoc.CreateRichTextItem(CommonItemLiterals.Body);
                    bodyItem.AppendText(p_objMail.Body);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonItemLiterals.From, p_objMail.SenderEmailAddress);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonItemLiterals.Form, CommonMailLiterals.Memo);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonItemLiterals.Type, CommonMailLiterals.Memo);
                    if (p_objMail.Importance >= 0)
                    {
                        // Importance 0 sets low delivery priority. Importance 2 sets high priority
                        // and importance "1". Importance 1 and any other value add nothing.
                        switch (p_objMail.Importance)
                        {
                            case 0:
                                MailDoc.AppendItemValue(CommonMailLiterals.DeliveryPriority, CommonMailLiterals.Importance_L);
                                break;

                            case 2:
                                MailDoc.AppendItemValue(CommonMailLiterals.DeliveryPriority, CommonMailLiterals.Importance_H);
                                MailDoc.AppendItemValue(CommonMailLiterals.Importance, "1");
                                break;
                        }
                    }
                    if (p_objMail.Sensitivity >= 0)
                    {
                        // Sensitivity 1, 2 and 3 all mark the memo private and confidential; 0
                        // adds neither.
                        switch (p_objMail.Sensitivity)
                        {
                            case 1:
                                MailDoc.AppendItemValue(CommonMailLiterals.KeepPrivate, "1");
                                MailDoc.AppendItemValue(CommonMailLiterals.OrgConfidential, "1");
                                break;

                            case 2:
                                MailDoc.AppendItemValue(CommonMailLiterals.KeepPrivate, "1");
                                MailDoc.AppendItemValue(CommonMailLiterals.OrgConfidential, "1");
                                break;

                            case 3:
                                MailDoc.AppendItemValue(CommonMailLiterals.KeepPrivate, "1");
                                MailDoc.AppendItemValue(CommonMailLiterals.OrgConfidential, "1");
                                break;
                        }
                    }
                    // ComputeWithForm runs the form's computations on the fields set so far. The
                    // date items below are appended after it.
                    MailDoc.ComputeWithForm(true, false);
                    string[] folders = p_strFolder.Split(new char[] { Path.DirectorySeparatorChar });
                    if (!string.IsNullOrEmpty(folders[folders.Length - 1]))
                    {
                        // The leaf folder name decides the dates. "SENTITEMS" stores only the
                        // posted date. "DRAFTS" stores the creation time as both created and
                        // display date. Any other folder stores the delivered date, plus the
                        // posted date when SentOn is set. The match ignores only letter case, so
                        // "Sent Items" with a space takes the default branch.
                        switch (folders[folders.Length - 1].ToUpper())
                        {
                            case "SENTITEMS":
                                MailDoc.AppendItemValue(CommonMailLiterals.PostedDate, p_objMail.SentOn);
                                break;

                            case "DRAFTS":
                                MailDoc.AppendItemValue(CommonMailLiterals.DocCreatedDate, p_objMail.CreationTime);
                                MailDoc.AppendItemValue(CommonMailLiterals.DisplayDate, p_objMail.CreationTime);
                                break;

                            default:
                                MailDoc.AppendItemValue(CommonMailLiterals.DeliveredDate, p_objMail.ReceivedDateTime);
                                if (p_objMail.SentOn != DateTime.MinValue)
                                {
                                    MailDoc.AppendItemValue(CommonMailLiterals.PostedDate, p_objMail.SentOn);
                                }
                                break;
                        }
                    }
                    if ((p_objMail.Attachments != null) && (p_objMail.Attachments.Count > 0))
                    {
                        item = MailDoc.CreateRichTextItem(CommonItemLiterals.Attachment);
                        for (int i = 0; i < p_objMail.Attachments.Count; i++)
                        {
                            try
                            {
                                TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)p_objMail.Attachments[i];
                                string fileName = Path.GetDirectoryName(this.m_DestionationPath);
                                fileName = fileName + Path.DirectorySeparatorChar + "Attach";
                                if (!Directory.Exists(fileName))
                                {
                                    Directory.CreateDirectory(fileName);
                                }
                                fileName = getAttachmentFilePath(fileName, attachment.FileName);
                                byte[] asArray = attachment.AsArray;
                                try
                                {
                                    File.WriteAllBytes(fileName, asArray);
                                }
                                catch (Exception exception)
                                {
                                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMailDoc", "Exception in write bytes", exception);
                                }
                                embeddedObject = item.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", fileName, CommonItemLiterals.Attachment);
                                if (File.Exists(fileName))
                                {
                                    File.Delete(fileName);
                                }
                            }
                            catch (Exception exception2)
                            {
                                p_objMail.Attachments[i].ToString();
                                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMailDoc", exception2);
                            }
                        }
                    }
                    // The third Save argument marks the document read. Unread mail is therefore
                    // saved without that mark, and read mail with it.
                    if (p_objMail.UnRead)
                    {
                        MailDoc.Save(false, false, false);
                        this.m_MailNotesDatabase.EnableFolder(p_replace);
                        MailDoc.PutInFolder(p_replace, true);
                    }
                    else
                    {
                        MailDoc.Save(false, false, true);
                        this.m_MailNotesDatabase.EnableFolder(p_replace);
                        MailDoc.PutInFolder(p_replace, true);
                    }
                }
                else
                {
                    flag = false;
                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMailDoc", "Document object is null or folder path null");
                }
                if (Marshal.IsComObject(MailDoc)) Marshal.ReleaseComObject(MailDoc);
                if (embeddedObject != null)
                {
                    if (Marshal.IsComObject(embeddedObject)) Marshal.ReleaseComObject(embeddedObject);
                }
                if (item != null)
                {
                    if (Marshal.IsComObject(item)) Marshal.ReleaseComObject(item);
                }
            }
            catch (Exception exception3)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMailDoc", exception3);
            }
            return flag;
        }

        /// <summary>
        /// Builds an appointment document: sender as From and chair, CC and BCC as single unsplit
        /// strings, attendee and resource lists, location, categories, start and end in several
        /// date items, reminder and recurrence, then attachments. ComputeWithForm runs after all
        /// items are set. The document is then saved as read and filed in the mail database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool assigningPropertiesToCalDoc(NotesDocument CalDoc, AppointmentItem p_objCal, string p_replace)
        {
            bool flag = true;
            try
            {
                NotesRichTextItem item = null;
                NotesEmbeddedObject embeddedObject = null;
                if ((CalDoc != null) && !string.IsNullOrEmpty(p_replace))
                {
                    CalDoc = this.assigningPropertiesToMail(CalDoc, CommonItemLiterals.Subject, p_objCal.Subject);
                    NotesRichTextItem bodyItem = CalDoc.CreateRichTextItem(CommonItemLiterals.Body);
                    bodyItem.AppendText(p_objCal.Body);
                    CalDoc = this.assigningPropertiesToMail(CalDoc, CommonItemLiterals.From, p_objCal.SenderEmailAddress);
                    CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.AltChair, p_objCal.SenderEmailAddress);
                    CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.Chair, p_objCal.SenderEmailAddress);
                    CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.CopyTo, p_objCal.CC);
                    CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.BlindCopyTo, p_objCal.BCC);
                    CalDoc = this.assigningPropertiesToMail(CalDoc, CommonItemLiterals.Form, "Appointment");
                    CalDoc = this.assigningPropertiesToMail(CalDoc, CommonItemLiterals.Type, "Appointment");
                    // Each list is split on ';', and the same array is written under each of the
                    // item names listed in its block.
                    if ((p_objCal.Resources != null) && (p_objCal.Resources != ""))
                    {
                        string[] resources = p_objCal.Resources.Split(new char[] { ';' });
                        CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.AltFYINames, resources);
                        CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.FYIAttendees, resources);
                        CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.INetFYINames, resources);
                        CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.tmpFYIAttendees, resources);
                    }
                    if (!string.IsNullOrEmpty(p_objCal.RequiredAttendees))
                    {
                        string[] requiredAttendees = p_objCal.RequiredAttendees.Split(new char[] { ';' });
                        CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.RequiredAttendees, requiredAttendees);
                        CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.AltRequiredNames, requiredAttendees);
                        CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.INetRequiredNames, requiredAttendees);
                        CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.tmpRequiredAttendees, requiredAttendees);
                    }
                    if (!string.IsNullOrEmpty(p_objCal.OptionalAttendees))
                    {
                        string[] optionalAttendees = p_objCal.OptionalAttendees.Split(new char[] { ';' });
                        CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.AltOptionalNames, optionalAttendees);
                        CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.INetOptionalNames, optionalAttendees);
                        CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.tmpOptionalAttendees, optionalAttendees);
                    }
                    CalDoc.AppendItemValue(CommonCalLiterals.AppointmentType, "0");
                    CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.Location, p_objCal.Location);
                    CalDoc = this.assigningPropertiesToMail(CalDoc, CommonItemLiterals.Categories, p_objCal.Categories);
                    CalDoc.AppendItemValue(CommonItemLiterals.CalendarDateTime, p_objCal.Start);
                    CalDoc.AppendItemValue(CommonItemLiterals.STARTDATETIME, p_objCal.Start);
                    CalDoc.AppendItemValue(CommonItemLiterals.EndDateTime, p_objCal.End);
                    CalDoc.AppendItemValue(CommonItemLiterals.STARTDATE, p_objCal.Start);
                    CalDoc.AppendItemValue(CommonItemLiterals.EndDate, p_objCal.End);
                    CalDoc.AppendItemValue(CommonItemLiterals.StartTime, p_objCal.Start);
                    CalDoc.AppendItemValue(CommonItemLiterals.EndTime, p_objCal.End);
                    // A reminder becomes Alarm "1", with the offset in minutes before the start
                    // and the unit "M".
                    if (p_objCal.ReminderSet)
                    {
                        CalDoc = this.assigningPropertiesToMail(CalDoc, CommonCalLiterals.Alarm, "1");
                        CalDoc.AppendItemValue(CommonCalLiterals.AlarmOffset, p_objCal.ReminderMinutesBeforeStart);
                        CalDoc.AppendItemValue(CommonCalLiterals.AlarmUnit, "M");
                    }
                    // Recurrence items are appended before ComputeWithForm, so the form
                    // computation runs with them in place.
                    this.setReccurringEntries(ref CalDoc, p_objCal);
                    if ((p_objCal.Attachments != null) && (p_objCal.Attachments.Count > 0))
                    {
                        item = CalDoc.CreateRichTextItem(CommonItemLiterals.Attachment);
                        for (int i = 0; i < p_objCal.Attachments.Count; i++)
                        {
                            try
                            {
                                TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)p_objCal.Attachments[i];
                                string fileName = Path.GetDirectoryName(this.m_DestionationPath);
                                fileName = fileName + Path.DirectorySeparatorChar + "Attach";
                                if (!Directory.Exists(fileName))
                                {
                                    Directory.CreateDirectory(fileName);
                                }
                                fileName = getAttachmentFilePath(fileName, attachment.FileName);
                                byte[] asArray = attachment.AsArray;
                                try
                                {
                                    File.WriteAllBytes(fileName, asArray);
                                }
                                catch (Exception exception)
                                {
                                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToCalDoc", "Exception in write bytes", exception);
                                }
                                embeddedObject = item.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", fileName, CommonItemLiterals.Attachment);
                                if (File.Exists(fileName))
                                {
                                    File.Delete(fileName);
                                }
                            }
                            catch (Exception exception2)
                            {
                                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToCalDoc", exception2);
                            }
                        }
                    }
                    CalDoc.ComputeWithForm(true, false);
                    CalDoc.Save(false, false, true);
                    this.m_MailNotesDatabase.EnableFolder(p_replace);
                    CalDoc.PutInFolder(p_replace, true);
                }
                else
                {
                    flag = false;
                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToCalDoc", "Document object is null or folder path is null");
                }
                if (Marshal.IsComObject(CalDoc)) Marshal.ReleaseComObject(CalDoc);
                if (embeddedObject != null)
                {
                    if (Marshal.IsComObject(embeddedObject)) Marshal.ReleaseComObject(embeddedObject);
                }
                if (item != null)
                {
                    if (Marshal.IsComObject(item)) Marshal.ReleaseComObject(item);
                }
            }
            catch (Exception exception3)
            {
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToCalDoc", exception3);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Writes a journal document into the journal database. Unlike the other writers, the body
        /// is a plain text item. The diary date and creation time are stored as text from
        /// DateTime.ToString, so their format follows the current culture. Attachments, save and
        /// filing follow the contact writer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool assigningPropertiesToJourDoc(NotesDocument MailDoc, JournalItem p_objJournal, string p_replace)
        {
            NotesRichTextItem item = null;
            bool flag = true;
            try
            {
                if ((MailDoc != null) && !string.IsNullOrEmpty(p_replace))
                {
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonItemLiterals.Form, CommonJournalLiterals.JournalEntry);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonItemLiterals.Subject, p_objJournal.Subject);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonItemLiterals.Body, p_objJournal.Body);
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonJournalLiterals.DairyDate, p_objJournal.Start.ToString());
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonJournalLiterals.TimeCreated, p_objJournal.CreationTime.ToString());
                    MailDoc = this.assigningPropertiesToMail(MailDoc, CommonItemLiterals.Categories, p_objJournal.Categories);
                    if ((p_objJournal.Attachments != null) && (p_objJournal.Attachments.Count > 0))
                    {
                        item = MailDoc.CreateRichTextItem(CommonItemLiterals.Attachment);
                        for (int i = 0; i < p_objJournal.Attachments.Count; i++)
                        {
                            try
                            {
                                TORTEZA.SysMessagingItems.Attachment attachment = (TORTEZA.SysMessagingItems.Attachment)p_objJournal.Attachments[i];
                                string fileName = Path.GetDirectoryName(this.m_DestionationPath);
                                fileName = fileName + Path.DirectorySeparatorChar + "Attach";
                                if (!Directory.Exists(fileName))
                                {
                                    Directory.CreateDirectory(fileName);
                                }
                                fileName = getAttachmentFilePath(fileName, attachment.FileName);
                                byte[] asArray = attachment.AsArray;
                                try
                                {
                                    File.WriteAllBytes(fileName, asArray);
                                }
                                catch (Exception exception)
                                {
                                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToJourDoc", "Exception in write bytes", exception);
                                }
                                item.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", fileName, CommonItemLiterals.Attachment);
                                if (File.Exists(fileName))
                                {
                                    File.Delete(fileName);
                                }
                            }
                            catch (Exception exception2)
                            {
                                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToJourDoc", exception2);
                            }
                        }
                    }
                    MailDoc.Save(false, false, true);
                    this.m_JornalNotesDatabase.EnableFolder(p_replace);
                    MailDoc.PutInFolder(p_replace, true);
                }
                else
                {
                    flag = false;
                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToJourDoc", "Document object is null or folder path is null");
                }
            }
            catch (Exception exception3)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToJourDoc", exception3);
            }
            return flag;
        }

        /// <summary>
        /// Appends one text item when the value is non-empty; an empty or null value is skipped and
        /// logged. It returns the same document so calls can be chained as MailDoc = ..., and a
        /// failure in AppendItemValue is only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private NotesDocument assigningPropertiesToMail(NotesDocument MailDoc, string p_fieldName, string p_fieldValue)
        {
            try
            {
                if (!string.IsNullOrEmpty(p_fieldValue))
                {
                    MailDoc.AppendItemValue(p_fieldName, p_fieldValue);
                }
                else
                {
                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMail", "field value null " + p_fieldName);
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMail", exception);
            }
            return MailDoc;
        }

        /// <summary>
        /// Array variant: appends every element as one multi-value item, with no emptiness check.
        /// Every caller tests the source string for emptiness before splitting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private NotesDocument assigningPropertiesToMail(NotesDocument MailDoc, string p_fieldName, string[] p_fieldValue)
        {
            try
            {
                MailDoc.AppendItemValue(p_fieldName, p_fieldValue);
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMail(field array)", exception);
            }
            return MailDoc;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void loadRequiredAssemblies()
        {
        }

        /// <summary>
        /// Returns the data of the first value listed under
        /// HKEY_CLASSES_ROOT\Lotus.NotesSession\CurVer, the current-version entry of the session
        /// COM class, such as "Lotus.NotesSession.7.0". A missing key throws VersionNull to the
        /// caller. A key with no values returns null, and other errors are logged and return null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string readRegistry()
        {
            string version = null;
            string keyName = @"Lotus.NotesSession\CurVer";
            try
            {
                RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName);
                if (key == null)
                {
                    throw new NSFWriterException(NSFErrorCode.VersionNull);
                }
                foreach (string valueName in key.GetValueNames())
                {
                    version = key.GetValue(valueName).ToString();
                    break;
                }
            }
            catch (NSFWriterException exception)
            {
                throw exception;
            }
            catch (Exception exception2)
            {
                m_objLogFile.LogError("LN8_5Writer", "readRegistry", exception2);
            }
            return version;
        }

        /// <summary>
        /// Copies the native writer and its supporting files from this assembly's folder into the
        /// Notes program folder named in the registry. Existing copies are overwritten and missing
        /// sources skipped. It then registers the writer DLL there silently with regsvr32 and waits
        /// for it to exit. dllName names only the source of the first copy; the copy target and
        /// registered file are fixed. It returns true once regsvr32 has exited, without reading the
        /// exit code, and false after a logged exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool RegisterCOMdll(string dllName)
        {
            try
            {
                string sourceFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), dllName);
                object notesPath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Lotus\Notes\", "Path", null);
                // A missing Notes "Path" value makes notesPath null. ToString then throws, and the
                // method returns false.
                string destFileName = Path.Combine(notesPath.ToString(), "SysToolsLNWriter.dll");
                if (File.Exists(sourceFileName))
                {
                    File.Copy(sourceFileName, destFileName, true);
                }
                sourceFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "lcppn.dll");
                destFileName = Path.Combine(notesPath.ToString(), "lcppn.dll");
                if (File.Exists(sourceFileName))
                {
                    File.Copy(sourceFileName, destFileName, true);
                }
                sourceFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ChilkatRelDll.lib");
                destFileName = Path.Combine(notesPath.ToString(), "ChilkatRelDll.lib");
                if (File.Exists(sourceFileName))
                {
                    File.Copy(sourceFileName, destFileName, true);
                }
                sourceFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CkBaseRelDll.lib");
                destFileName = Path.Combine(notesPath.ToString(), "CkBaseRelDll.lib");
                if (File.Exists(sourceFileName))
                {
                    File.Copy(sourceFileName, destFileName, true);
                }
                sourceFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "lcppn80.dll");
                destFileName = Path.Combine(notesPath.ToString(), "lcppn80.dll");
                if (File.Exists(sourceFileName))
                {
                    File.Copy(sourceFileName, destFileName, true);
                }
                destFileName = Path.Combine(notesPath.ToString(), "SysToolsLNWriter.dll");
                // "/s" runs regsvr32 without message boxes. The path is quoted so a Notes folder
                // containing spaces stays one argument.
                string arguments = "/s " + "\"" + destFileName + "\"";
                Process process = new Process();
                process.StartInfo.FileName = "regsvr32.exe";
                process.StartInfo.Arguments = arguments;
                // RedirectStandardOutput requires UseShellExecute to be false; CreateNoWindow
                // keeps the process hidden.
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                process.WaitForExit();
                process.Close();
                return true;
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "RegisterCOMdll", exception);
                return false;
            }
        }

        /// <summary>
        /// Registers the Notes backend and writer DLLs in the Notes program folder named in the
        /// registry. If the "Path" value is missing, ToString on null throws, and the error is only
        /// logged. loadDominoAssembly calls it after a session could not be created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void registerDll()
        {
            try
            {
                string str = "true";
                bool flag = Convert.ToBoolean(str);
                if (flag)
                {
                    object notesPath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Lotus\Notes\", "Path", null);
                    string path = notesPath.ToString();
                    // RegisterLNCOM takes the Notes folder, also when the writer DLL is in it
                    // already: it copies the files into that folder and registers them there.
                    if (!string.IsNullOrEmpty(path))
                    {
                        RegisterLNCOM(path);
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "registerDll", exception);
            }
        }

        /// <summary>
        /// Copies nlsxbe.dll and then the writer DLL from this assembly's folder when present.
        /// After each copy it runs a silent regsvr32 and waits for it to finish. Registration is
        /// attempted even when no copy was made, on whatever file is already at the target path.
        /// Returns true when no exception occurred; regsvr32 exit codes are not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool RegisterLNCOM(string strLotusNotesPath)
        {
            bool flag = false;
            try
            {
                string destFileName = Path.Combine(strLotusNotesPath, "nlsxbe.dll");
                string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (File.Exists(Path.Combine(directoryName, "nlsxbe.dll")))
                {
                    File.Copy(Path.Combine(directoryName, "nlsxbe.dll"), destFileName, true);
                }
                string arguments = "/s " + "\"" + destFileName + "\"";
                Process process = new Process();
                process.StartInfo.FileName = "regsvr32.exe";
                process.StartInfo.Arguments = arguments;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                process.WaitForExit();
                process.Close();
                destFileName = Path.Combine(strLotusNotesPath, "SysToolsLNWriter.dll");
                directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (File.Exists(Path.Combine(directoryName, "SysToolsLNWriter.dll")))
                {
                    File.Copy(Path.Combine(directoryName, "SysToolsLNWriter.dll"), destFileName, true);
                }
                arguments = "/s " + "\"" + destFileName + "\"";
                process = new Process();
                process.StartInfo.FileName = "regsvr32.exe";
                process.StartInfo.Arguments = arguments;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                process.WaitForExit();
                process.Close();
                flag = true;
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "RegisterLNCOM", exception);
            }
            return flag;
        }

        /// <summary>
        /// Creates the static Notes session once; while one exists, calls do nothing. The version
        /// from readRegistry chooses which Interop.Domino.dll under the application's Assembly
        /// folder is loaded. Its NotesSessionClass type is created through reflection, initialised,
        /// and tested by opening the mail template named in the Notes environment. On failure the
        /// session stays null and registerDll runs; a later call tries again. A missing version
        /// throws VersionNull to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void loadDominoAssembly()
        {
            string strVersion = "";
            try
            {
                if (m_LotusNotesSession == null)
                {
                    strVersion = readRegistry();
                    Assembly assembly = null;
                    if (!string.IsNullOrEmpty(strVersion))
                    {
                        // Only 6.5, 6.53 and 7.0 have their own folders. Any other version string,
                        // for example "Lotus.NotesSession.8.5", loads the Default interop
                        // assembly.
                        switch (strVersion)
                        {
                            case "Lotus.NotesSession.6.5":
                                assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\6.5\Interop.Domino.dll"));
                                break;

                            case "Lotus.NotesSession.6.53":
                                assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\6.53\Interop.Domino.dll"));
                                break;

                            case "Lotus.NotesSession.7.0":
                                assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\7.0\Interop.Domino.dll"));
                                break;

                            default:
                                assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\Default\Interop.Domino.dll"));
                                break;
                        }
                        Type[] types = assembly.GetTypes();
                        Type type = null;
                        string newPassword = null;
                        // The type is found by simple name. If none matches, type stays null and
                        // CreateInstance throws, which the catch below handles like any other
                        // failure.
                        foreach (Type assemblyType in types)
                        {
                            if (assemblyType.Name == "NotesSessionClass")
                            {
                                type = assemblyType;
                                break;
                            }
                        }
                        try
                        {
                            m_LotusNotesSession = (NotesSession) Activator.CreateInstance(type);
                            m_LotusNotesSession.Initialize(newPassword);
                            // Opening the mail template shows the session can reach the template
                            // that createNSF copies. A failure here is handled the same as a
                            // failed creation.
                            string environmentString = m_LotusNotesSession.GetEnvironmentString(CommonMessageLiterals.MailTemplate, true);
                            m_LotusNotesSession.GetDatabase("", environmentString.Trim(), false);
                        }
                        catch (Exception)
                        {
                            m_LotusNotesSession = null;
                            registerDll();
                        }
                    }
                    else
                    {
                        throw new NSFWriterException(NSFErrorCode.VersionNull);
                    }
                }
            }
            catch (NSFWriterException exception)
            {
                throw exception;
            }
            catch (Exception exception2)
            {
                m_objLogFile.LogError("LN8_5Writer", "loadDominoAssembly", exception2);
            }
        }

        /// <summary>
        /// Replaces the percent-encoded backslash (%5C), percent sign (%25) and slash (%2F) with
        /// underscores. Example: "Q1%2FQ2%5CDone" becomes "Q1_Q2_Done". Matching is case-sensitive,
        /// so "%2f" stays as it is. A null input is caught and logged and comes back as an empty
        /// string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string replaceCharacters(string p_TrimText)
        {
            string str = "";
            try
            {
                str = p_TrimText.Replace(@"%5C", "_");
                if (str.Contains("%25"))
                {
                    str = str.Replace("%25", "_");
                }
                if (str.Contains("%2F"))
                {
                    str = str.Replace("%2F", "_");
                }
                return str;
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "replaceCharacters", exception);
                return str;
            }
        }

        /// <summary>
        /// Builds the temporary path for an attachment inside the given folder. Path.GetFileName
        /// drops any directory part of the stored name, so "..\..\x.dat" becomes "x.dat" and the
        /// file is created directly in the folder. A name that is null, empty, "." or ".." after
        /// that throws ArgumentException, which the attachment loops catch to skip that attachment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string getAttachmentFilePath(string p_strFolder, string p_strFileName)
        {
            string fileName = Path.GetFileName(p_strFileName);
            if (string.IsNullOrEmpty(fileName) || (fileName == ".") || (fileName == ".."))
            {
                throw new ArgumentException("Invalid attachment file name: " + p_strFileName);
            }
            return p_strFolder + Path.DirectorySeparatorChar + fileName;
        }

        /// <summary>
        /// Converts seven day flags into the list of selected day indexes and appends it as the
        /// repeat-adjust item. count must equal the number of set flags, as getWeekDay supplies:
        /// flags [0,1,0,1,0,0,0] with count 2 give ["1","3"]. Only the first seven flags are read.
        /// A count smaller than the number of set flags makes the index throw, which is logged, and
        /// nothing is appended.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalculateWday(int[] arr, ref NotesDocument CalDoc, int count)
        {
            string[] items = new string[count];
            int index = 0;
            try
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    switch (i)
                    {
                        case 0:
                            if (arr[i] == 1)
                            {
                                items[index] = "0";
                                index++;
                            }
                            break;

                        case 1:
                            if (arr[i] == 1)
                            {
                                items[index] = "1";
                                index++;
                            }
                            break;

                        case 2:
                            if (arr[i] == 1)
                            {
                                items[index] = "2";
                                index++;
                            }
                            break;

                        case 3:
                            if (arr[i] == 1)
                            {
                                items[index] = "3";
                                index++;
                            }
                            break;

                        case 4:
                            if (arr[i] == 1)
                            {
                                items[index] = "4";
                                index++;
                            }
                            break;

                        case 5:
                            if (arr[i] == 1)
                            {
                                items[index] = "5";
                                index++;
                            }
                            break;

                        case 6:
                            if (arr[i] == 1)
                            {
                                items[index] = "6";
                                index++;
                            }
                            break;
                    }
                }
                CalDoc.AppendItemValue(CommonCalLiterals.RepeatAdjust, items);
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "CalculateWday", exception);
            }
        }

        /// <summary>
        /// Adds the recurrence items to an appointment; an appointment without a recurrence object
        /// gets none. The repeat flags are set first, then the unit codes by pattern: daily "D",
        /// weekly "W", monthly "MP" or "MD", yearly "YD". Each pattern stores its repeat count, its
        /// interval and an end style: RepeatHow_U when there is no end date, RepeatHow_F otherwise.
        /// An empty repeat-for unit defaults to the pattern's letter. An exception is logged, and
        /// the items appended so far stay on the document.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setReccurringEntries(ref NotesDocument CalDoc, AppointmentItem p_objCal)
        {
            try
            {
                Recurrence recurrenceObject = p_objCal.RecurrenceObject;
                if (recurrenceObject != null)
                {
                    CalDoc.AppendItemValue(CommonCalLiterals.Repeats, "1");
                    CalDoc.AppendItemValue(CommonCalLiterals.OrgRepeats, "1");
                    switch (recurrenceObject.RecurrencePattern)
                    {
                        case TORTEZA.SysMessagingItems.RecType.REC_DAILY:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatFor, recurrenceObject.DailyRecurrence.Occurrence);
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatUnit, "D");
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatInterval, recurrenceObject.DailyRecurrence.Interval.ToString());
                            if (string.IsNullOrEmpty(recurrenceObject.DailyRecurrence.RepeatforUnit))
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, "D");
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, recurrenceObject.DailyRecurrence.RepeatforUnit);
                            }
                            if (recurrenceObject.DailyRecurrence.NoEndDate)
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_U);
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_F);
                            }
                            break;

                        case TORTEZA.SysMessagingItems.RecType.REC_WEEKLY:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatUnit, "W");
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatFor, recurrenceObject.WeeklyRecurrence.Occurrence);
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatInterval, recurrenceObject.WeeklyRecurrence.Interval);
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatAdjust, recurrenceObject.WeeklyRecurrence.WeekDays);
                            if (string.IsNullOrEmpty(recurrenceObject.WeeklyRecurrence.RepeatforUnit))
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, "W");
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, recurrenceObject.WeeklyRecurrence.RepeatforUnit);
                            }
                            if (recurrenceObject.WeeklyRecurrence.NoEndDate)
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_U);
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_F);
                            }
                            break;

                        case TORTEZA.SysMessagingItems.RecType.REC_MONTHLY:
                            // The RecMonthNth subtype stores the week-day value as the adjustment
                            // under unit "MP". Any other subtype stores the day of month under
                            // "MD".
                            if (recurrenceObject.MonthlyRecurrence.RecSubType == TORTEZA.SysMessagingItems.RecSubType.RecMonthNth)
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatUnit, "MP");
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatAdjust, recurrenceObject.MonthlyRecurrence.Week_Day);
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatUnit, "MD");
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatAdjust, recurrenceObject.MonthlyRecurrence.DayOfMonth);
                            }
                            if (string.IsNullOrEmpty(recurrenceObject.MonthlyRecurrence.RepeatforUnit))
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, "M");
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, recurrenceObject.MonthlyRecurrence.RepeatforUnit);
                            }
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatFor, recurrenceObject.MonthlyRecurrence.Occurrence);
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatInterval, recurrenceObject.MonthlyRecurrence.Interval);
                            if (recurrenceObject.MonthlyRecurrence.NoEndDate)
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_U);
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_F);
                            }
                            break;

                        case TORTEZA.SysMessagingItems.RecType.REC_YEARLY:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatFor, recurrenceObject.YearlyRecurrence.Occurrence);
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatUnit, "YD");
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatInterval, recurrenceObject.YearlyRecurrence.Interval);
                            if (recurrenceObject.YearlyRecurrence.NoEndDate)
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_U);
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_F);
                            }
                            if (string.IsNullOrEmpty(recurrenceObject.YearlyRecurrence.RepeatforUnit))
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, "Y");
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, recurrenceObject.YearlyRecurrence.RepeatforUnit);
                            }
                            break;
                    }
                    // MOV_BACKWARD gives "D", MOV_FORWARD "F", MOV_DOUBLE "M" and MOV_NEXT "N".
                    // Any other value adds no weekend item.
                    switch (recurrenceObject.MoveRecurrence)
                    {
                        case TORTEZA.SysMessagingItems.MoveRecurrence.MOV_BACKWARD:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatWeekends, "D");
                            break;

                        case TORTEZA.SysMessagingItems.MoveRecurrence.MOV_FORWARD:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatWeekends, "F");
                            break;

                        case TORTEZA.SysMessagingItems.MoveRecurrence.MOV_DOUBLE:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatWeekends, "M");
                            break;

                        case TORTEZA.SysMessagingItems.MoveRecurrence.MOV_NEXT:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatWeekends, "N");
                            break;
                    }
                    CalDoc.AppendItemValue(CommonCalLiterals.RepeatStartDate, recurrenceObject.RecurrenceStartDate);
                    // The recurrence end date is stored both as the end-dates item and as the
                    // repeat-until item.
                    CalDoc.AppendItemValue(CommonCalLiterals.RepeatEndDates, recurrenceObject.RecurrenceEndDate);
                    CalDoc.AppendItemValue(CommonCalLiterals.RepeatUntil, recurrenceObject.RecurrenceEndDate);
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "setReccurringEntries", exception);
            }
        }

        /// <summary>
        /// Returns the index of the last set flag among the first seven, as a string:
        /// [1,0,1,0,0,0,0] gives "2". No set flag gives "", and an exception, such as from a null
        /// array, gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CalculateMday(int[] arr)
        {
            string str = "";
            try
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    switch (i)
                    {
                        case 0:
                            if (arr[i] == 1)
                            {
                                str = "0";
                            }
                            break;

                        case 1:
                            if (arr[i] == 1)
                            {
                                str = "1";
                            }
                            break;

                        case 2:
                            if (arr[i] == 1)
                            {
                                str = "2";
                            }
                            break;

                        case 3:
                            if (arr[i] == 1)
                            {
                                str = "3";
                            }
                            break;

                        case 4:
                            if (arr[i] == 1)
                            {
                                str = "4";
                            }
                            break;

                        case 5:
                            if (arr[i] == 1)
                            {
                                str = "5";
                            }
                            break;

                        case 6:
                            if (arr[i] == 1)
                            {
                                str = "6";
                            }
                            break;
                    }
                }
                return str;
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", " CalculateMday", exception);
                return null;
            }
        }

        /// <summary>
        /// Turns the low seven bits of num into seven day flags and counts them; bit i sets
        /// weekDays[i]. Example: num 21 (binary 10101) sets flags 0, 2 and 4, so the array is
        /// [1,0,1,0,1,0,0] and count is 3. Bits above the seventh are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int[] getWeekDay(int num, out int count)
        {
            count = 0;
            int[] weekDays = new int[7];
            try
            {
                if ((1 & num) == 1)
                {
                    weekDays[0] = 1;
                    count++;
                }
                if ((2 & num) == 2)
                {
                    weekDays[1] = 1;
                    count++;
                }
                if ((4 & num) == 4)
                {
                    weekDays[2] = 1;
                    count++;
                }
                if ((8 & num) == 8)
                {
                    weekDays[3] = 1;
                    count++;
                }
                if ((0x10 & num) == 0x10)
                {
                    weekDays[4] = 1;
                    count++;
                }
                if ((0x20 & num) == 0x20)
                {
                    weekDays[5] = 1;
                    count++;
                }
                if ((0x40 & num) == 0x40)
                {
                    weekDays[6] = 1;
                    count++;
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "getWeekDay", exception);
            }
            return weekDays;
        }

        /// <summary>
        /// Chains getWeekDay and CalculateWday, so the count passed on matches the flags set.
        /// Example: num 21 appends ["0","2","4"] as the repeat-adjust item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void determineRecurrence(int num, ref NotesDocument CalDoc)
        {
            try
            {
                int count = 0;
                this.CalculateWday(this.getWeekDay(num, out count), ref CalDoc, count);
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError("LN8_5Writer", "determineRecurrence", exception);
            }
        }

        /// <summary>
        /// Runs before first use of the class. The logger therefore exists for static methods such
        /// as loadDominoAssembly, and the session starts null until that method creates it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static LN8_5Writer()
        {
            m_objLogFile = new ExceptionLogger("LN8_5Writer");
            m_LotusNotesSession = null;
        }

        /// <summary>
        /// Delegate for the drive-full event. It carries no data, so subscribers learn only that a
        /// write hit a disk-space error.
        /// </summary>
        public delegate void ExportDriveFullInfo();
    }
}
