/*
 * Keeps one value of type T as gzip-compressed XML in a named file under the data folder. Load and
 * Save each build an XmlSerializer for T. On failure they log only the exception message and never
 * throw; Load then returns default(T).
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;

namespace renrorel
{
    class XMLStorage<T> 
    {
        /// <summary>
        /// Set to true in the constructor; the plain XML branches run only when it is false.
        /// </summary>
        private bool m_useCompression;
        private String m_fileName;

        public XMLStorage(string fileName)
        {
            m_useCompression = true;
            m_fileName = Config.DataFolder + "\\" + fileName;
        }

        /// <summary>
        /// Returns default(T) when the file is absent or cannot be read, so for reference types the
        /// caller gets null.
        /// </summary>
        public T Load()
        {
            T result;
            result = default(T);

            if (File.Exists(m_fileName))
            {
                try
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(T));
                    using (FileStream fs = new FileStream(m_fileName, FileMode.Open))
                    {
                        if (m_useCompression)
                        {
                            GZipStream gz = new GZipStream(fs, CompressionMode.Decompress);
                            result = (T)deserializer.Deserialize(gz);
                            gz.Close();
                            fs.Close();
                        }
                        else
                        {
                            result = (T)deserializer.Deserialize(fs);
                            fs.Close();
                        }
                    }
                }
                catch (Exception e)
                {
                    LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
                }
            }

            return result;
        }

        public void Save(T data)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                // Serializes to a .tmp file first and copies it over the target only after writing
                // finishes. A failure while serializing therefore leaves the previous file in
                // place.
                string tempName = m_fileName + ".tmp";
                using (FileStream fs = new FileStream(tempName, FileMode.Create))
                {
                    if (m_useCompression)
                    {
                        GZipStream gz = new GZipStream(fs, CompressionMode.Compress);
                        serializer.Serialize(gz, data);
                        gz.Close();
                        fs.Close();
                    }
                    else
                    {
                        serializer.Serialize(fs, data);
                        fs.Close();
                    }
                }
                // Overwrites the target file, then deletes the temporary copy.
                File.Copy(tempName, m_fileName, true);
                File.Delete(tempName);
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", e.Message);
            }
        }
    }
}
