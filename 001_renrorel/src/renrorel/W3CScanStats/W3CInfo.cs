using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using renrorel.Common;
using renrorel.ComputersSettings;

namespace renrorel.W3CScanStats
{
    public class W3CFileInfo
    {
        private int m_id;
        private string m_fileName;
        private DateTime m_lastScanDate;
        private bool m_collectedAllRecords;
        private int m_recordsCollected;
        private string m_machine;
        private long m_lastDataOffset;
        private List<string> m_lastHeaderFields;

        public W3CFileInfo()
        {
            m_lastHeaderFields = new List<string>();
            m_lastDataOffset = -1;
        }

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public DateTime LastScanDate
        {
            get { return m_lastScanDate; }
            set { m_lastScanDate = value; }
        }

        public bool CollectedAllRecords
        {
            get { return m_collectedAllRecords; }
            set { m_collectedAllRecords = value; }
        }

        public int RecordsCollected
        {
            get { return m_recordsCollected; }
            set { m_recordsCollected = value; }
        }

        public string Machine
        {
            get { return m_machine; }
            set { m_machine = value; }
        }

        public long LastDataOffset
        {
            get { return m_lastDataOffset; }
            set { m_lastDataOffset = value; }
        }

        /// <summary>
        /// The list of header fields collected for a W3C. This field is not persisted, so at
        /// program start this list will always be empty, but will be populated during W3C parsing.
        /// This is used so we can collect data written after the last W3C parse, for which no
        /// header is known at program start.
        /// </summary>
        public List<string> LastHeaderFields
        {
            get { return m_lastHeaderFields; }
        }
    }

    public class W3CScanStatsManager
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public W3CScanStatsManager()
        {
        }

        public void ResetComputerStats(string computerName)
        {
            try
            {
                List<W3CFileInfo> current = GetListForComputer(computerName);
                current.Clear();
                SetListForComputer(current, computerName);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
        }

        public void ResetComputerStats(Guid computerId)
        {
            try
            {
                ComputersManager computerMgr = new ComputersManager();
                ComputerInfo w3cComputer = computerMgr.GetComputerById(computerId);
                this.ResetComputerStats(w3cComputer.Name);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Retorna la información de lecturas W3C de los archivos log del equipo.
        /// </summary>
        /// <param name="computerName">Nombre del equipo a obtener la información de
        /// lecturas W3C disponibles.</param>
        /// <returns>Lista con la información de situación de las lecturas de eventos
        /// W3C de los archivos log del equipo.</returns>
        public List<W3CFileInfo> GetFileInfosForComputer(string computerName)
        {
            return GetListForComputer(computerName);
        }

        /// <summary>
        /// Asigna de forma masiva la información de lecturas de log W3C de los archivos 
        /// log del equipo solicitado.
        /// </summary>
        /// <param name="computerName">Equipo al que asignar la información de las lecturas
        /// de log W3C de los archivos log de la instancia.</param>
        /// <param name="fileInfos">Lista con la información de situación de las lecturas da log 
        /// W3C de los archivos de log de la instancia.</param>
        public void SetFileInfosForComputer(string computerName, List<W3CFileInfo> fileInfos)
        {
            SetListForComputer(fileInfos, computerName);
        }

        /// <summary>
        /// Lee la lista de información de las lecturas de log W3C de archivos log de un 
        /// equipo a partir de un archivo de configuracion.
        /// </summary>
        private List<W3CFileInfo> GetListForComputer(string computerName)
        {
            List<W3CFileInfo> res = new List<W3CFileInfo>();
            string fname = Config.DataFolder_OperationalW3CScanData + @"\" + computerName + ".xml";
            if (File.Exists(fname))
            {
                try
                {
                    System.Xml.Serialization.XmlSerializer serializer;
                    using (System.IO.TextReader reader = new StreamReader(fname))
                    {
                        serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<W3CFileInfo>));
                        res = (List<W3CFileInfo>)(serializer.Deserialize(reader));
                        reader.Close();
                    }
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Cannot load w3c stats for computer: {0}", ex.Message);
                }
            }

            return res;
        }

        /// <summary>
        /// Salva la lista de W3C Scan Stats de un equipo a un archivo de configuracion
        /// </summary>
        private void SetListForComputer(List<W3CFileInfo> list, string computerName)
        {
            string fname = Config.DataFolder_OperationalW3CScanData + @"\" + computerName + ".xml";
            try
            {
                if (File.Exists(fname))
                {
                    File.Delete(fname);
                }

                System.Xml.Serialization.XmlSerializer serializer;
                using (System.IO.TextWriter writer = new StreamWriter(fname))
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<W3CFileInfo>));
                    serializer.Serialize(writer, list);
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Cannot save w3c stats for computer: {0}", ex.Message);
            }
        }
    }
}
