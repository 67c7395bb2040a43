using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TORTEZA.NSFWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

// The writer keeps one Notes session for all instances, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NSFWriterTests
{
    /// <summary>
    /// A writer started through NSFWriter.CreateWriter in a folder of its own, with what its events
    /// reported.
    /// </summary>
    internal sealed class WriterRun : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "nsfwriter-tests", Guid.NewGuid().ToString("N"));
        public readonly NSFWriter Writer;
        public readonly List<ItemInfo> Written = new List<ItemInfo>();
        public readonly List<ItemInfo> Failed = new List<ItemInfo>();
        public readonly List<ExportFileInfo> Renamed = new List<ExportFileInfo>();

        public WriterRun(string p_strFileName = "Mail.nsf", Mode p_objMode = Mode.CREATE, long p_lngSizeLimit = 0)
        {
            Directory.CreateDirectory(Folder);
            Writer = Start(Path.Combine(Folder, p_strFileName), p_objMode, p_lngSizeLimit);
            Writer.OnExportSuccess += Written.Add;
            Writer.OnExportFailure += Failed.Add;
            Writer.OnLongPathToExport += Renamed.Add;
        }

        public static NSFWriter Start(string p_strPath, Mode p_objMode = Mode.CREATE, long p_lngSizeLimit = 0)
        {
            CreateWriterParams createParams = new CreateWriterParams();
            createParams.p_strPath = p_strPath;
            createParams.objMode = p_objMode;
            createParams.SizeLimit = p_lngSizeLimit;
            return NSFWriter.CreateWriter(createParams);
        }

        public string Text(string p_strFileName = "Mail.nsf")
        {
            return File.ReadAllText(Path.Combine(Folder, p_strFileName));
        }

        /// <summary>
        /// The saved document in the file that holds p_strLine: its items, and the folders it
        /// was put in.
        /// </summary>
        public string Document(string p_strLine, string p_strFileName = "Mail.nsf")
        {
            return Regex.Split(Text(p_strFileName), "(?m)^(?=document [0-9A-F]+ (?:read|unread)$)").Single(block => block.Contains(p_strLine));
        }

        public bool Add(string p_strFolder, GenericMessageItem p_objItem)
        {
            return AddTo(Writer, p_strFolder, p_objItem);
        }

        public static bool AddTo(NSFWriter p_objWriter, string p_strFolder, GenericMessageItem p_objItem)
        {
            CreateParams createParams = new CreateParams();
            createParams.objGenericMsgItem = p_objItem;
            return p_objWriter.AddItem(NewFolder(p_strFolder), createParams);
        }

        /// <summary>
        /// Five 30-character levels and a leaf: over the 130 bytes a folder path may have.
        /// </summary>
        public static readonly string DeepPath = string.Join(Path.DirectorySeparatorChar.ToString(), Enumerable.Range(1, 5).Select(i => new string((char)('a' + i), 30))) + Path.DirectorySeparatorChar + "Leaf";

        public static Folder NewFolder(string p_strPath)
        {
            Folder folder = new Folder();
            folder.m_folderPath = p_strPath;
            return folder;
        }

        public static Mail NewMail(string p_strFolder, string p_strSubject)
        {
            Mail mail = new Mail();
            mail.m_strFolderPath = p_strFolder;
            mail.Subject = p_strSubject;
            mail.Body = "Body of " + p_strSubject;
            return mail;
        }

        public void Dispose()
        {
            Writer.Release();
            Directory.Delete(Folder, true);
        }
    }
}
