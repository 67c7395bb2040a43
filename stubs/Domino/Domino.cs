// Stand-in for Lotus Notes' Domino COM classes (Interop.Domino.dll). Notes is a host program
// these machines lack, so this is a plain file-backed stand-in, not Notes: a database is a text
// file at its path, made by CreateCopy and appended to as things happen (its title, each folder
// enabled, each saved document with its items, and the folder each document is put in).
// GetEnvironmentString reads notes.ini in the program's base directory. There are no form
// formulas, so ComputeWithForm changes nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Domino
{
    public enum EMBED_TYPE
    {
        EMBED_ATTACHMENT,
    }

    public interface NotesSession
    {
        void Initialize(string Password);
        string GetEnvironmentString(string Vname, bool IsSystem);
        NotesDatabase GetDatabase(string Server, string Dbfile, bool Createonfail);
    }

    public class NotesSessionClass : NotesSession
    {
        private Dictionary<string, string> m_objIni;

        /// <summary>
        /// Reads notes.ini; without it Notes cannot start.
        /// </summary>
        public void Initialize(string Password)
        {
            m_objIni = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "notes.ini")))
            {
                int index = line.IndexOf('=');
                if (index > 0)
                {
                    m_objIni[line.Substring(0, index).Trim()] = line.Substring(index + 1);
                }
            }
        }

        /// <summary>
        /// A system variable is read by its name, any other with a "$" before it; a missing one is "".
        /// </summary>
        public string GetEnvironmentString(string Vname, bool IsSystem)
        {
            string value;
            return m_objIni.TryGetValue(IsSystem ? Vname : "$" + Vname, out value) ? value : "";
        }

        public NotesDatabase GetDatabase(string Server, string Dbfile, bool Createonfail)
        {
            return new NotesDatabase(Dbfile);
        }
    }

    public class NotesDatabase
    {
        private readonly string m_strPath;

        internal NotesDatabase(string p_strPath)
        {
            m_strPath = p_strPath;
        }

        public string Title
        {
            set { Append("title " + value); }
        }

        /// <summary>
        /// Makes a new database file at Dbfile, and its folder, from this one as its template.
        /// </summary>
        public NotesDatabase CreateCopy(string Server, string Dbfile, int Maxsize)
        {
            NotesDatabase database = new NotesDatabase(Dbfile);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Dbfile)));
            database.Append("database copied from " + m_strPath);
            return database;
        }

        public NotesDocument CreateDocument()
        {
            return new NotesDocument(this);
        }

        public void EnableFolder(string Foldername)
        {
            if (!File.ReadAllLines(m_strPath).Contains("folder " + Foldername))
            {
                Append("folder " + Foldername);
            }
        }

        /// <summary>
        /// A write that fails for a full disk throws with the text Notes gives.
        /// </summary>
        internal void Append(string p_strText)
        {
            try
            {
                File.AppendAllText(m_strPath, p_strText + Environment.NewLine);
            }
            catch (IOException exception) when (exception.HResult == unchecked((int)0x80070070) || exception.HResult == unchecked((int)0x80070027))
            {
                throw new COMException("Notes error: Insufficient disk space", exception);
            }
        }
    }

    public class NotesDocument
    {
        private readonly NotesDatabase m_objDatabase;
        private readonly List<object> m_objItems = new List<object>();
        private readonly string m_strUniversalID = Guid.NewGuid().ToString("N").ToUpperInvariant();

        internal NotesDocument(NotesDatabase p_objDatabase)
        {
            m_objDatabase = p_objDatabase;
        }

        public void AppendItemValue(string Itemname, object Value)
        {
            m_objItems.Add("  " + Itemname + " = " + format(Value));
        }

        public NotesRichTextItem CreateRichTextItem(string Name)
        {
            NotesRichTextItem item = new NotesRichTextItem(Name);
            m_objItems.Add(item);
            return item;
        }

        public bool ComputeWithForm(bool Dodatatypes, bool Raiseerror)
        {
            return true;
        }

        /// <summary>
        /// Writes the document with its items; Markread false leaves it unread.
        /// </summary>
        public bool Save(bool Force, bool Createresponse, bool Markread)
        {
            StringBuilder text = new StringBuilder("document " + m_strUniversalID + (Markread ? " read" : " unread"));
            foreach (object item in m_objItems)
            {
                text.Append(Environment.NewLine + item);
            }
            m_objDatabase.Append(text.ToString());
            return true;
        }

        public void PutInFolder(string Name, bool Createonfail)
        {
            if (Createonfail)
            {
                m_objDatabase.EnableFolder(Name);
            }
            m_objDatabase.Append("document " + m_strUniversalID + " in folder " + Name);
        }

        private static string format(object p_objValue)
        {
            if (p_objValue is DateTime)
            {
                return ((DateTime)p_objValue).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            if (p_objValue is IEnumerable && !(p_objValue is string))
            {
                return string.Join("; ", ((IEnumerable)p_objValue).Cast<object>().Select(format));
            }
            return Convert.ToString(p_objValue, CultureInfo.InvariantCulture);
        }
    }

    public class NotesRichTextItem
    {
        private readonly string m_strName;
        private readonly StringBuilder m_objText = new StringBuilder();
        private readonly List<NotesEmbeddedObject> m_objEmbedded = new List<NotesEmbeddedObject>();

        internal NotesRichTextItem(string p_strName)
        {
            m_strName = p_strName;
        }

        public void AppendText(string Text)
        {
            m_objText.Append(Text);
        }

        /// <summary>
        /// Reads the file's name and size now, so the file may be deleted after.
        /// </summary>
        public NotesEmbeddedObject EmbedObject(EMBED_TYPE Type, string Class, string Source, string Name)
        {
            NotesEmbeddedObject embedded = new NotesEmbeddedObject(Path.GetFileName(Source), new FileInfo(Source).Length);
            m_objEmbedded.Add(embedded);
            return embedded;
        }

        public override string ToString()
        {
            return "  " + m_strName + " (rich text) = " + m_objText + string.Concat(m_objEmbedded.Select(e => Environment.NewLine + "  " + m_strName + " (rich text) embeds " + e));
        }
    }

    public class NotesEmbeddedObject
    {
        private readonly string m_strName;
        private readonly long m_lngSize;

        internal NotesEmbeddedObject(string p_strName, long p_lngSize)
        {
            m_strName = p_strName;
            m_lngSize = p_lngSize;
        }

        public override string ToString()
        {
            return m_strName + ", " + m_lngSize + " bytes";
        }
    }
}
