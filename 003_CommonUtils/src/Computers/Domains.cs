/*
 * Keeps a list of domains and saves it to, or loads it from, an XML file with XmlSerializer, which
 * writes the public DomainsList together with each domain's computers. Loading never throws: a
 * missing or unreadable file yields an empty set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;


namespace CommonUtils.Computers
{
    public class Domains
    {
        private List<Domain>     domains;


        public List<Domain> DomainsList 
        {
            get {
                if (domains == null) {
                    domains = new List<Domain>();
                }

                return domains;
            }

            set {
                domains = value;
            }
        }

        public List<Computer> GetAllComputers()
        {
            List<Computer>      allComputers = new List<Computer>();

            foreach (Domain d in DomainsList) {
                // Copies references, so changing a computer in the result also changes it in its
                // domain. A new list is built on every call.
                allComputers.AddRange(d.Computers);
            }

            return allComputers;
        }

        public void Refresh()
        {
            EnumerateComputers.RetrieveDomains(DomainsList);
        }

        public static Domains LoadFromFile(string file)
        {
            XmlSerializer   ser = new XmlSerializer(typeof(Domains));

            try
            {
                using (System.IO.TextReader reader = new System.IO.StreamReader (file))
                {
                    Domains d = (Domains) ser.Deserialize(reader);
                    if (d == null) {
                        d = new Domains();
                    }
                    return d;
                }
            }
            catch (Exception) 
            {
                // Any failure, such as a missing file or malformed XML, falls back to an empty
                // Domains, the same as a null result.
                return new Domains();
            }
        }

        public void SaveToFile(string file)
        {
            XmlSerializer   ser = new XmlSerializer(typeof(Domains));
            try {
                // false overwrites any existing file, and the text is written as UTF-16
                // (Encoding.Unicode). Any exception is passed on to the caller, so a failed save
                // is not mistaken for a successful one.
                using (System.IO.TextWriter writer = new System.IO.StreamWriter(file, false, Encoding.Unicode))
                {
                    ser.Serialize(writer, this);
                }
            } catch (Exception) {
                throw;
            }
        }
    }
}
