/*
 * Holds one XmlFileCache per file name, built when the class is first used; only
 * toolcfg_impExpJobs.xml is registered here.
 */
using System;
using System.Collections.Generic;

namespace renrorel.XmlCaching
{
    public static class XmlCache
    {
        private static Dictionary<string, XmlFileCache> m_files;

        static XmlCache()
        {
            m_files = new Dictionary<string, XmlFileCache>();
            Files["toolcfg_impExpJobs.xml"] = createXmlFileCache("toolcfg_impExpJobs.xml");
        }
        public static Dictionary<string, XmlFileCache> Files
        {
            get { return m_files; }
        }
        /// <summary>
        /// Logs and returns null if construction throws, so the entry for that name exists but
        /// holds null.
        /// </summary>
        private static XmlFileCache createXmlFileCache(string fileName)
        {
            XmlFileCache tmp = null;
            try
            {
                tmp = new XmlFileCache(fileName);
            }
            catch (Exception exc)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", exc.Message);
            }
            return tmp;
        }

    }
}
