using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace renrorel.ESMSettings.Data
{
    /// <summary>
    /// A node of the settings tree: named values (DVal) and named sub-objects. It writes itself as XML:
    /// &lt;DObj Name=".." Id=".." LastModTime=".."&gt; with one &lt;Val Name=".." Type=".." Value=".."/&gt; per value
    /// (lists hold one &lt;Item Value=".."/&gt; per element) and one nested &lt;DObj&gt; per sub-object.
    /// </summary>
    [XmlRoot("DObj")]
    public partial class DObj : IXmlSerializable
    {
        private const string LIST_PREFIX = "List:";

        private string m_name;
        private Guid m_id;
        private DObj m_parent;
        private Dictionary<string, DObj> m_objs;
        private Dictionary<string, DVal> m_vals;
        private DateTime m_lastModTime;
        private bool m_isModified;

        public DObj()
        {
            m_name = "";
            m_id = Guid.NewGuid();
            m_objs = new Dictionary<string, DObj>();
            m_vals = new Dictionary<string, DVal>();
            m_lastModTime = DateTime.UtcNow;
        }

        #region Properties

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public DObj Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        public Dictionary<string, DObj> Objs
        {
            get { return m_objs; }
        }

        public Dictionary<string, DVal> Vals
        {
            get { return m_vals; }
        }

        public DVal this[string name]
        {
            get { return m_vals[name]; }
            set
            {
                m_vals[name] = value;
                IsModified = true;
            }
        }

        /// <summary>True when this object or one of its sub-objects changed since the flag was cleared.</summary>
        public bool IsModified
        {
            get
            {
                if (m_isModified)
                    return true;
                foreach (DObj obj in m_objs.Values)
                {
                    if (obj.IsModified)
                        return true;
                }
                return false;
            }
            set
            {
                m_isModified = value;
                if (value)
                    m_lastModTime = DateTime.UtcNow;
            }
        }

        public DateTime LastModTime
        {
            get { return m_lastModTime; }
        }

        #endregion Properties

        public void SetLastModTime(DateTime time)
        {
            m_lastModTime = time;
        }

        public DateTime GetLastTreeModTime()
        {
            DateTime result = m_lastModTime;
            foreach (DObj obj in m_objs.Values)
            {
                DateTime t = obj.GetLastTreeModTime();
                if (t > result)
                    result = t;
            }
            return result;
        }

        public void ClearModifiedFlag()
        {
            m_isModified = false;
            foreach (DObj obj in m_objs.Values)
                obj.ClearModifiedFlag();
        }

        #region Lookups

        /// <summary>Looks up an object by its full dotted name; the first token names this object.</summary>
        public DObj LookupObjectByName(string name)
        {
            string[] tokens = name.Split('.');
            if (tokens[0] != m_name)
                return null;

            DObj result = this;
            for (int i = 1; i < tokens.Length && result != null; i++)
            {
                DObj next;
                result = result.m_objs.TryGetValue(tokens[i], out next) ? next : null;
            }
            return result;
        }

        /// <summary>Looks up, creating what is missing, an object by its dotted name relative to this object.</summary>
        public DObj LookupOrCreateObjectByName(string relativeName)
        {
            DObj result = this;
            foreach (string token in relativeName.Split('.'))
                result = result.LookupOrCreateTLObjectByName(token);
            return result;
        }

        /// <summary>Looks up, creating it when missing, the direct sub-object of that name.</summary>
        public DObj LookupOrCreateTLObjectByName(string name)
        {
            DObj result;
            if (!m_objs.TryGetValue(name, out result))
            {
                result = new DObj();
                result.Name = name;
                m_objs[name] = result;
                IsModified = true;
            }
            result.Parent = this;
            return result;
        }

        /// <summary>Looks up this object or one below it by id.</summary>
        public DObj LookupObjectById(Guid id)
        {
            if (m_id == id)
                return this;

            foreach (DObj obj in m_objs.Values)
            {
                DObj result = obj.LookupObjectById(id);
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>Removes the object of that id from below this object.</summary>
        public bool DeleteObjectById(Guid id)
        {
            foreach (DObj obj in m_objs.Values)
            {
                if (obj.Id == id)
                {
                    m_objs.Remove(obj.Name);
                    IsModified = true;
                    return true;
                }
                if (obj.DeleteObjectById(id))
                    return true;
            }
            return false;
        }

        #endregion Lookups

        public void PopulateParents()
        {
            foreach (DObj obj in m_objs.Values)
            {
                obj.Parent = this;
                obj.PopulateParents();
            }
        }

        public string GetFullName()
        {
            if (m_parent == null)
                return m_name;
            return m_parent.GetFullName() + "." + m_name;
        }

        /// <summary>This object and every object below it.</summary>
        public List<DObj> GetAllObjects()
        {
            List<DObj> result = new List<DObj>();
            result.Add(this);
            foreach (DObj obj in m_objs.Values)
                result.AddRange(obj.GetAllObjects());
            return result;
        }

        /// <summary>A deep copy (same names and ids) without a parent.</summary>
        public DObj CloneObject()
        {
            DObj clone = new DObj();
            clone.m_name = m_name;
            clone.m_id = m_id;
            clone.m_lastModTime = m_lastModTime;
            clone.m_isModified = m_isModified;
            foreach (KeyValuePair<string, DVal> val in m_vals)
                clone.m_vals[val.Key] = new DVal(CloneValue(val.Value.Value));
            foreach (DObj obj in m_objs.Values)
            {
                DObj child = obj.CloneObject();
                child.Parent = clone;
                clone.m_objs[child.Name] = child;
            }
            return clone;
        }

        private static object CloneValue(object value)
        {
            IList list = value as IList;
            if (list == null)
                return value;
            IList copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (object item in list)
                copy.Add(item);
            return copy;
        }

        /// <summary>A checksum (MD5, hex) of the values of this object, independent of their order.</summary>
        public string GetValuesChecksum()
        {
            List<string> names = new List<string>(m_vals.Keys);
            names.Sort(StringComparer.Ordinal);

            StringBuilder text = new StringBuilder();
            foreach (string name in names)
            {
                object value = m_vals[name].Value;
                text.Append(name).Append('=').Append(TypeName(value)).Append(':');
                IList list = value as IList;
                if (list != null)
                {
                    foreach (object item in list)
                        text.Append(ValueToString(item)).Append(',');
                }
                else
                    text.Append(ValueToString(value));
                text.Append('\n');
            }

            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text.ToString()));
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }

        #region XML

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            m_name = reader.GetAttribute("Name") ?? "";
            string id = reader.GetAttribute("Id");
            if (id != null)
                m_id = new Guid(id);
            string time = reader.GetAttribute("LastModTime");
            if (time != null)
                m_lastModTime = XmlConvert.ToDateTime(time, XmlDateTimeSerializationMode.RoundtripKind);

            bool empty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!empty)
            {
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == "DObj")
                    {
                        DObj obj = new DObj();
                        obj.ReadXml(reader);
                        obj.Parent = this;
                        m_objs[obj.Name] = obj;
                    }
                    else if (reader.LocalName == "Val")
                        ReadVal(reader);
                    else
                        reader.Skip();
                }
                reader.ReadEndElement();
            }
            m_isModified = false;
        }

        private void ReadVal(XmlReader reader)
        {
            string name = reader.GetAttribute("Name");
            string type = reader.GetAttribute("Type");
            object value;

            if (type.StartsWith(LIST_PREFIX))
            {
                string itemType = type.Substring(LIST_PREFIX.Length);
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(ScalarType(itemType)));
                bool empty = reader.IsEmptyElement;
                reader.ReadStartElement();
                if (!empty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        list.Add(StringToValue(itemType, reader.GetAttribute("Value")));
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
                value = list;
            }
            else
            {
                value = StringToValue(type, reader.GetAttribute("Value"));
                reader.Skip();
            }
            m_vals[name] = new DVal(value);
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Name", m_name);
            writer.WriteAttributeString("Id", m_id.ToString());
            writer.WriteAttributeString("LastModTime", XmlConvert.ToString(m_lastModTime, XmlDateTimeSerializationMode.RoundtripKind));

            foreach (KeyValuePair<string, DVal> val in m_vals)
            {
                object value = val.Value == null ? null : val.Value.Value;
                writer.WriteStartElement("Val");
                writer.WriteAttributeString("Name", val.Key);
                writer.WriteAttributeString("Type", TypeName(value));
                IList list = value as IList;
                if (list != null)
                {
                    foreach (object item in list)
                    {
                        writer.WriteStartElement("Item");
                        writer.WriteAttributeString("Value", ValueToString(item));
                        writer.WriteEndElement();
                    }
                }
                else if (value != null)
                    writer.WriteAttributeString("Value", ValueToString(value));
                writer.WriteEndElement();
            }

            foreach (DObj obj in m_objs.Values)
            {
                writer.WriteStartElement("DObj");
                obj.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>"Null", a scalar's TypeCode name ("Int32", "String", "DateTime", "Boolean", ...), "Guid", or "List:" + the item's.</summary>
        private static string TypeName(object value)
        {
            if (value == null)
                return "Null";
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return LIST_PREFIX + ScalarTypeName(type.GetGenericArguments()[0]);
            return ScalarTypeName(type);
        }

        private static string ScalarTypeName(Type type)
        {
            if (type == typeof(Guid))
                return "Guid";
            if (type.IsEnum)
                type = Enum.GetUnderlyingType(type);
            return Type.GetTypeCode(type).ToString();
        }

        private static Type ScalarType(string typeName)
        {
            if (typeName == "Guid")
                return typeof(Guid);
            return Type.GetType("System." + typeName);
        }

        private static string ValueToString(object value)
        {
            if (value == null)
                return "";
            if (value is DateTime)
                return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
            if (value.GetType().IsEnum)
                value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object StringToValue(string typeName, string text)
        {
            switch (typeName)
            {
                case "Null":
                    return null;
                case "Guid":
                    return new Guid(text);
                case "DateTime":
                    return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
                default:
                    return Convert.ChangeType(text ?? "", ScalarType(typeName), CultureInfo.InvariantCulture);
            }
        }

        #endregion XML
    }
}
