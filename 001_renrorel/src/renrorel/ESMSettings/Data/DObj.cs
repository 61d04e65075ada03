using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace renrorel.ESMSettings.Data
{
    /// <summary>
    /// A node of the settings tree: named values (DVal) and named sub-objects. XmlSerializer writes it as
    /// &lt;DObj Name=".." Id=".." LastModTime=".."&gt; with one &lt;Val Name=".." Type=".." Value=".."/&gt; per value
    /// (a list holds one &lt;Item Value=".."/&gt; per element) and one nested &lt;DObj&gt; per sub-object.
    /// </summary>
    [XmlRoot("DObj")]
    public class DObj
    {
        private const string LIST_PREFIX = "List:";

        private string m_name;
        private Guid m_id;
        private DObj m_parent;
        private Dictionary<string, DObj> m_objs;
        // a ValDictionary, typed as its base so that this class's own writes (load, clone, merge) leave IsModified as it is
        private Dictionary<string, DVal> m_vals;
        private DateTime m_lastModTime;
        private bool m_isModified;

        public DObj()
        {
            m_name = "";
            m_id = Guid.NewGuid();
            m_objs = new Dictionary<string, DObj>();
            m_vals = new ValDictionary(this);
            m_lastModTime = DateTime.UtcNow;
        }

        #region Properties

        [XmlAttribute("Name")]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        [XmlAttribute("Id")]
        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        [XmlIgnore]
        public DObj Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        [XmlIgnore]
        public Dictionary<string, DObj> Objs
        {
            get { return m_objs; }
        }

        [XmlIgnore]
        public ValDictionary Vals
        {
            get { return (ValDictionary)m_vals; }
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
        [XmlIgnore]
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

        /// <summary>The values of a DObj: a value set or removed through it marks the object modified, as the DObj indexer does.</summary>
        public class ValDictionary : Dictionary<string, DVal>
        {
            private readonly DObj m_owner;

            internal ValDictionary(DObj owner)
            {
                m_owner = owner;
            }

            public new DVal this[string name]
            {
                get { return base[name]; }
                set
                {
                    base[name] = value;
                    m_owner.IsModified = true;
                }
            }

            public new bool Remove(string name)
            {
                if (!base.Remove(name))
                    return false;
                m_owner.IsModified = true;
                return true;
            }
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

        /// <summary>
        /// Merges an imported object into this one. Unless ignoreDate is set, an import that is not newer than this
        /// object is left out. The confirmation callback chooses: Merge (take the imported values), KeepExisting (keep
        /// this object and what is below it), MergeSubobjects (keep these values, merge the sub-objects), AddNew or
        /// Rename (add the import beside this object under a free name, its Name value too, and a new id). Returns
        /// the full name of the object that holds the import.
        /// </summary>
        public string MergeObject(DObj obj, bool ignoreDate)
        {
            string fullName = GetFullName();
            if (!ignoreDate && obj.LastModTime <= m_lastModTime)
                return fullName;

            ActionType action = ActionType.MergeSubobjects;
            if (obj.GetValuesChecksum() != GetValuesChecksum())
                action = ESMSettingsManager.InvokeConfirmationCallback(fullName);

            switch (action)
            {
                case ActionType.KeepExisting:
                    return fullName;

                case ActionType.AddNew:
                case ActionType.Rename:
                    if (m_parent == null)
                        return fullName;
                    DObj added = obj.CloneObject();
                    added.Id = Guid.NewGuid();
                    int n = 2;
                    while (m_parent.Objs.ContainsKey(m_name + " (" + n + ")"))
                        n++;
                    added.Name = m_name + " (" + n + ")";
                    if (added.m_vals.ContainsKey("Name"))
                        added.m_vals["Name"] = new DVal(added.m_vals["Name"].Value + " (" + n + ")");
                    added.Parent = m_parent;
                    m_parent.Objs[added.Name] = added;
                    m_parent.IsModified = true;
                    return added.GetFullName();

                case ActionType.Merge:
                    foreach (KeyValuePair<string, DVal> val in obj.Vals)
                        m_vals[val.Key] = new DVal(CloneValue(val.Value.Value));
                    IsModified = true;
                    break;
            }

            foreach (DObj sub in obj.Objs.Values)
            {
                DObj local;
                if (m_objs.TryGetValue(sub.Name, out local))
                    local.MergeObject(sub, ignoreDate);
                else
                {
                    DObj added = sub.CloneObject();
                    added.Parent = this;
                    m_objs[added.Name] = added;
                    IsModified = true;
                }
            }
            return fullName;
        }

        #region XML

        /// <summary>One value in the XML form; a list's elements are Items holding only Value.</summary>
        public class XmlVal
        {
            [XmlAttribute("Name")]
            public string Name;
            [XmlAttribute("Type")]
            public string Type;
            [XmlAttribute("Value")]
            public string Value;
            [XmlElement("Item")]
            public XmlVal[] Items;
        }

        [XmlAttribute("LastModTime")]
        public DateTime XmlLastModTime
        {
            get { return m_lastModTime; }
            set { m_lastModTime = value; }
        }

        [XmlElement("Val")]
        public XmlVal[] XmlVals
        {
            get
            {
                List<XmlVal> result = new List<XmlVal>();
                foreach (KeyValuePair<string, DVal> val in m_vals)
                {
                    object value = val.Value == null ? null : val.Value.Value;
                    XmlVal xmlVal = new XmlVal();
                    xmlVal.Name = val.Key;
                    xmlVal.Type = TypeName(value);
                    IList list = value as IList;
                    if (list != null)
                    {
                        List<XmlVal> items = new List<XmlVal>();
                        foreach (object item in list)
                        {
                            XmlVal xmlItem = new XmlVal();
                            xmlItem.Value = ValueToString(item);
                            items.Add(xmlItem);
                        }
                        xmlVal.Items = items.ToArray();
                    }
                    else if (value != null)
                        xmlVal.Value = ValueToString(value);
                    result.Add(xmlVal);
                }
                return result.ToArray();
            }
            set
            {
                if (value == null)
                    return;
                foreach (XmlVal xmlVal in value)
                {
                    object result;
                    if (xmlVal.Type.StartsWith(LIST_PREFIX))
                    {
                        string itemType = xmlVal.Type.Substring(LIST_PREFIX.Length);
                        IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(ScalarType(itemType)));
                        if (xmlVal.Items != null)
                        {
                            foreach (XmlVal item in xmlVal.Items)
                                list.Add(StringToValue(itemType, item.Value));
                        }
                        result = list;
                    }
                    else
                        result = StringToValue(xmlVal.Type, xmlVal.Value);
                    m_vals[xmlVal.Name] = new DVal(result);
                }
            }
        }

        [XmlElement("DObj")]
        public DObj[] XmlObjs
        {
            get { return new List<DObj>(m_objs.Values).ToArray(); }
            set
            {
                if (value == null)
                    return;
                foreach (DObj obj in value)
                {
                    obj.Parent = this;
                    m_objs[obj.Name] = obj;
                }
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
