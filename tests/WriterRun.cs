using System;
using System.Collections.Generic;
using System.IO;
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

        public bool Add(string p_strFolder, GenericMessageItem p_objItem)
        {
            CreateParams createParams = new CreateParams();
            createParams.objGenericMsgItem = p_objItem;
            return Writer.AddItem(NewFolder(p_strFolder), createParams);
        }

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
