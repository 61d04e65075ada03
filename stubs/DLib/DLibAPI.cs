// Stand-in for the outside events database library (DLib, its API DLib.v2.DLibAPI and DBMgr). A database is a name in a
// folder: "<folder>/<name>_meta.xml" says it exists (and holds the hash of its password when it was created with one) and
// "<folder>/<name>.db" keeps its tables, through Mono's SQLite provider. The main database is "esmstg" in <Data>/FileStg,
// where <Data> is the Data folder beside the program. Names are kept in lower case.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DLibCommon.Row;

namespace DLib.v2
{
    public static class DLibAPI
    {
        const string MAIN_DBASE = "esmstg";
        static readonly Dictionary<string, DBase> s_open = new Dictionary<string, DBase>();
        static DBase s_main;

        /// <summary>The server's side of the library: here the databases are local files.</summary>
        public static class Server
        {
            /// <summary>The folder of the main database and of new databases: <Data>/FileStg.</summary>
            public static string DBaseGetDefaultPath()
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "FileStg");
            }
        }

        public static DBase GetMainDBase()
        {
            DBase main = s_main;
            if (main == null || !File.Exists(MetaFile(main.Path, main.Name)))
                s_main = main = OpenDBase(Server.DBaseGetDefaultPath(), MAIN_DBASE);
            return main;
        }

        /// <summary>A new, empty row of a table of the main database.</summary>
        public static DRow MainDBaseGetRow(string tableName)
        {
            return GetMainDBase().GetTable(tableName).NewRow();
        }

        /// <summary>
        /// Opens the database <paramref name="name"/> in the folder <paramref name="path"/>, creating it when it does not
        /// exist (encrypted when a password is given). An encrypted database opens only with its password.
        /// </summary>
        public static DBase OpenDBase(string path, string name, string password = null)
        {
            if (!DBaseIsPasswordOK(path, name, password))
                throw new UnauthorizedAccessException("Wrong password for the database " + name);
            string meta = MetaFile(path, name);
            lock (s_open)
            {
                DBase db;
                if (!s_open.TryGetValue(meta, out db) || !File.Exists(meta))
                {
                    Directory.CreateDirectory(LocalPath(path));
                    if (!File.Exists(meta))
                        WriteMeta(meta, name, password);
                    db = new DBase(LocalPath(path), name.ToLowerInvariant());
                    s_open[meta] = db;
                }
                return db;
            }
        }

        public static bool DBaseExists(string path, string name)
        {
            return File.Exists(MetaFile(path, name));
        }

        public static bool DBaseIsEncrypted(string path, string name)
        {
            return DBaseExists(path, name) && ReadMeta(MetaFile(path, name)).HasAttribute("passwordHash");
        }

        /// <summary>True when the database does not exist yet, is not encrypted, or has this password.</summary>
        public static bool DBaseIsPasswordOK(string path, string name, string password)
        {
            if (!DBaseIsEncrypted(path, name))
                return true;
            XmlElement meta = ReadMeta(MetaFile(path, name));
            return Hash(meta.GetAttribute("salt"), password) == meta.GetAttribute("passwordHash");
        }

        /// <summary>The names of the databases in a folder.</summary>
        public static List<string> DBaseEnum(string path)
        {
            List<string> names = new List<string>();
            if (!Directory.Exists(LocalPath(path)))
                return names;
            foreach (string file in Directory.GetFiles(LocalPath(path), "*_meta.xml"))
            {
                string fileName = Path.GetFileName(file);
                names.Add(fileName.Substring(0, fileName.Length - "_meta.xml".Length).ToLowerInvariant());
            }
            names.Sort();
            return names;
        }

        /// <summary>Checks that a database can be kept under this name; otherwise says why in <paramref name="error"/>.</summary>
        public static bool GetDependencies(string name, ref string error)
        {
            if (string.IsNullOrWhiteSpace(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.Contains("\\"))
            {
                error = string.Format("'{0}' is not a valid database name.", name);
                return false;
            }
            return true;
        }

        /// <summary>Lets the user pick a folder; returns <paramref name="path"/> when the dialog is cancelled.</summary>
        public static string BrowseForFolder(string path)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = path;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : path;
            }
        }

        public static DFileSystem GetFileSystem()
        {
            return new DFileSystem();
        }

        /// <summary>Paths may come with the program's backslashes; on Linux they become slashes.</summary>
        internal static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        internal static string MetaFile(string path, string name)
        {
            return Path.Combine(LocalPath(path), name.ToLowerInvariant() + "_meta.xml");
        }

        static XmlElement ReadMeta(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc.DocumentElement;
        }

        static void WriteMeta(string file, string name, string password)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("DLibDatabase");
            root.SetAttribute("name", name.ToLowerInvariant());
            if (!string.IsNullOrEmpty(password))
            {
                string salt = Guid.NewGuid().ToString("N");
                root.SetAttribute("salt", salt);
                root.SetAttribute("passwordHash", Hash(salt, password));
            }
            doc.AppendChild(root);
            // written aside and moved in place, so that another thread opening the database never reads it half written
            doc.Save(file + ".new");
            File.Move(file + ".new", file);
        }

        static string Hash(string salt, string password)
        {
            using (SHA256 sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + password)));
        }
    }

    /// <summary>The file system as the database server sees it.</summary>
    public class DFileSystem
    {
        /// <summary>True when the folder exists (or can be made) and a file can be written in it.</summary>
        public bool TestDirectory(string path)
        {
            try
            {
                string folder = DLibAPI.LocalPath(path);
                Directory.CreateDirectory(folder);
                string probe = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>The database checks of the older API.</summary>
    public static class DBMgr
    {
        public static bool DoesDbExists(string path, string name)
        {
            return DLibAPI.DBaseExists(path, name);
        }

        public static bool IsDbEncrypted(string path, string name)
        {
            return DLibAPI.DBaseIsEncrypted(path, name);
        }

        public static bool IsPasswordOK(string path, string name, string password)
        {
            return DLibAPI.DBaseIsPasswordOK(path, name, password);
        }
    }
}
