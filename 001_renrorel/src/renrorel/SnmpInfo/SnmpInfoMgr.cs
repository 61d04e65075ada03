/*
 * Keeps SNMP OID and trap type data in a process-wide cache backed by two gzip-compressed files in
 * Config.DataFolder: OIDs as XML, trap types as binary-formatted objects. CachedOids and
 * CachedTypes load both on first use, or again whenever either is null; the Save methods write the
 * files but leave the cache untouched, so CacheSNMPInfo must be called to see saved data. Every
 * member locks typeof(SnmpInfoMgr), and that lock is reentrant, so the nested calls from the
 * properties into CacheSNMPInfo and the loaders do not deadlock.
 */
using System;
using Microsoft.SqlServer.Server;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.Compression;

namespace renrorel.SnmpInfo
{
    public static class SnmpInfoMgr
    {
        #region Member Variables
        private static SnmpOid m_cachedOids;
        private static SnmpTrapTypes m_cachedTypes;
        #endregion

        #region Member Functions

        /// <summary>
        /// Reloads both caches together even when only one was missing; a null result makes the
        /// next property read load again.
        /// </summary>
        public static void CacheSNMPInfo()
        {
            lock (typeof(SnmpInfoMgr))
            {
                m_cachedOids = LoadSnmpInfo();
                m_cachedTypes =  LoadSnmpTrapTypes();
            }
        }

        #endregion
        #region Properties
        public static SnmpOid CachedOids
        {
            get
            {
                lock (typeof(SnmpInfoMgr))
                {
                    if (m_cachedOids == null)
                    {
                        CacheSNMPInfo();
                    }
                    return m_cachedOids;
                }
            }
        }


        public static SnmpTrapTypes CachedTypes
        {
            get
            {
                lock (typeof(SnmpInfoMgr))
                {
                    if (m_cachedTypes == null)
                    {
                        CacheSNMPInfo();
                    }
                    return m_cachedTypes;
                }
            }
        }
        #endregion

        public static SnmpOid LoadSnmpInfo()
        {
            lock (typeof(SnmpInfoMgr))
            {

                SnmpOid oids = null;
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SnmpOid));
                    // OpenOrCreate creates an empty file when none exists; deserializing that
                    // fails, the exception is logged and null is returned.
                    using (FileStream fs = new FileStream(Config.DataFolder + @"\toolcfg_snmpOIDs.xml.gz", FileMode.OpenOrCreate))
                    using (GZipStream gzdecomp = new GZipStream(fs, CompressionMode.Decompress))
                    {
                        oids = (SnmpOid)serializer.Deserialize(gzdecomp);
                        gzdecomp.Close();
                        fs.Close();
                    }
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                }

                return oids;
            }
        }

        public static void SaveSnmpInfo(SnmpOid oid)
        {
            lock (typeof(SnmpInfoMgr))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SnmpOid));
                    // Create truncates an existing file, so the previous OIDs are replaced
                    // entirely.
                    using (FileStream fs = new FileStream(Config.DataFolder + @"\toolcfg_snmpOIDs.xml.gz", FileMode.Create))
                    using (GZipStream gzcomp = new GZipStream(fs, CompressionMode.Compress))
                    {
                        serializer.Serialize(gzcomp, oid);
                        // Closing the GZipStream writes its final compressed block and also closes
                        // fs, so the file is complete before the lock is released.
                        gzcomp.Close();
                        fs.Close();
                    }
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                }
            }
        }

        public static SnmpTrapTypes LoadSnmpTrapTypes()
        { lock (typeof(SnmpInfoMgr))
            {
                try
                {
                    // A missing file gives an empty SnmpTrapTypes, not null, so CachedTypes will
                    // not reload it on later reads.
                    if (File.Exists(Config.DataFolder + @"\toolcfg_snmpTrapTypes.bin.gz"))
                    {
                        try
                        {
                            SnmpTrapTypes res = null;
                            BinaryFormatter binFormat = new BinaryFormatter();
                            using (FileStream fs = new FileStream(Config.DataFolder + @"\toolcfg_snmpTrapTypes.bin.gz", FileMode.Open))
                            using (GZipStream gzDecomp = new GZipStream(fs, CompressionMode.Decompress))
                            {
                                // as yields null if the file holds some other type, and that null
                                // is returned and later treated by CachedTypes as not loaded.
                                res = binFormat.Deserialize(gzDecomp) as SnmpTrapTypes;
                                gzDecomp.Close();
                                return res as SnmpTrapTypes;
                            }
                        }
                        catch (Exception ex)
                        {
                            LANDETROLog.LogException(ex);
                            // A corrupt file also gives an empty instance rather than null; only
                            // errors outside the inner block reach the outer catch and return
                            // null.
                            return new SnmpTrapTypes();
                        }
                    }
                    else
                        return new SnmpTrapTypes();
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                    return null;
                }
            }
        }

        public static void SaveSnmpTrapTypes(SnmpTrapTypes trapTypes)
        {
            lock (typeof(SnmpInfoMgr))
            {
                try
                {
                    BinaryFormatter binFormat = new BinaryFormatter();
                    using (FileStream fs = new FileStream(Config.DataFolder + @"\toolcfg_snmpTrapTypes.bin.gz", FileMode.Create))
                    using (GZipStream gzComp = new GZipStream(fs, CompressionMode.Compress))
                    {
                        // trapTypes must be serializable for BinaryFormatter; a failure is logged
                        // and can leave a truncated file, since Create already emptied it.
                        binFormat.Serialize(gzComp, trapTypes);
                        gzComp.Close();
                    }
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                }
            }
        }
    }
}
