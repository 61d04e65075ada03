/*
 * Helpers the monitoring library uses everywhere: the text of the checks, property names taken from
 * expressions, attribute look-ups, the property caches of BaseClass, the saved state of its values,
 * the dump of a check's settings, the DataContract file form of the check tree and the binary copies
 * of its nodes, and what the engines need to reach a computer (WMI connection options, size units,
 * SSH scripts, whether a host is this machine).
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using landetro.NSM.Attributes;
using landetro.NSM.Interfaces;
using landetro.NSM.Properties;
using Renci.SshNet;

namespace landetro.NSM
{
    /// <summary>
    /// A value of BaseClass's property store as IPersistentState.SaveState keeps it: the value itself,
    /// or the saved state of a value that saves its own.
    /// </summary>
    [Serializable]
    public class SavedStateItem
    {
        public object Value { get; set; }
        public Type StateOwnerType { get; set; }
    }

    public static class Ex
    {
        #region text

        /// <summary>
        /// The text shown for the given one (the program has a single language), formatted with args when there are any.
        /// </summary>
        public static string Translate(this string text, params object[] args)
        {
            if (text == null || args == null || args.Length == 0)
                return text;
            return string.Format(text, args);
        }

        public static void TraceWnd(string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(Translate(format, args));
        }

        public static void Log(string format, params object[] args)
        {
            NSMLog.LogInfo(format, args);
        }

        public static void LogException(this Exception ex)
        {
            NSMLog.LogException(ex);
        }

        /// <summary>
        /// True when every address of a list separated by ';' or ',' is a valid mail address.
        /// </summary>
        public static bool ValidateAllEmail(this string addresses)
        {
            foreach (string part in (addresses ?? string.Empty).Split(';', ','))
            {
                string address = part.Trim();
                if (address.Length == 0)
                    continue;
                try
                {
                    if (new MailAddress(address).Address != address)
                        return false;
                }
                catch (FormatException)
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region property names

        /// <summary>
        /// The name of the property (or field) an expression such as () => Name reads.
        /// </summary>
        public static string N<T>(this Expression<Func<T>> propertyExpression)
        {
            Expression body = propertyExpression.Body;
            var unary = body as UnaryExpression;
            if (unary != null)
                body = unary.Operand;
            var member = body as MemberExpression;
            if (member == null)
                throw new ArgumentException("Not a property expression: " + propertyExpression);
            return member.Member.Name;
        }

        /// <summary>
        /// True when name is the name of one of the properties.
        /// </summary>
        public static bool OR(this string name, params Expression<Func<object>>[] properties)
        {
            foreach (var property in properties)
            {
                if (string.Equals(name, N(property), StringComparison.Ordinal))
                    return true;
            }
            return false;
        }

        public static int CompareNoCase(this string name, Expression<Func<object>> property)
        {
            return string.Compare(name, N(property), StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region attributes and reflection

        public static T FindFirstAttribute<T>(this MemberInfo member, bool inherit = true) where T : Attribute
        {
            return Attribute.GetCustomAttributes(member, typeof(T), inherit).FirstOrDefault() as T;
        }

        public static T[] GetCustomAttribute<T>(PropertyInfo property, bool inherit) where T : Attribute
        {
            return Attribute.GetCustomAttributes(property, typeof(T), inherit).Cast<T>().ToArray();
        }

        /// <summary>
        /// The text of the T attribute (CT, CD, ...) of the instance's type, or null.
        /// </summary>
        public static string FindDescription<T>(object instance) where T : DescriptionAttribute
        {
            if (instance == null)
                return null;
            var attribute = FindFirstAttribute<T>(instance as Type ?? instance.GetType());
            return attribute == null ? null : attribute.Description;
        }

        public static T As<T>(this object instance)
        {
            return (T)instance;
        }

        public static T NotNull<T>(ref T value) where T : class, new()
        {
            return value ?? (value = new T());
        }

        public static object CreateInstance(this Type type)
        {
            return Activator.CreateInstance(type, true);
        }

        static readonly ConcurrentDictionary<Tuple<Type, BindingFlags>, PropertyInfo[]> s_properties =
            new ConcurrentDictionary<Tuple<Type, BindingFlags>, PropertyInfo[]>();

        /// <summary>
        /// The properties of the type and its bases, the most derived declaration of each name once;
        /// explicit interface implementations are left out.
        /// </summary>
        public static PropertyInfo[] GetCachedProperties(this Type type, BindingFlags bindingFlags)
        {
            return s_properties.GetOrAdd(Tuple.Create(type, bindingFlags), key =>
            {
                var result = new List<PropertyInfo>();
                for (Type t = key.Item1; t != null; t = t.BaseType)
                {
                    foreach (var property in t.GetProperties(key.Item2 | BindingFlags.DeclaredOnly))
                    {
                        if (property.Name.IndexOf('.') >= 0 || property.GetIndexParameters().Length != 0)
                            continue;
                        if (result.Any(p => p.Name == property.Name))
                            continue;
                        result.Add(property);
                    }
                }
                return result.ToArray();
            });
        }

        public static PropertyInfo GetCashedProperty(this Type type, string propertyName, BindingFlags bindingFlags)
        {
            return type.GetCachedProperties(bindingFlags).FirstOrDefault(p => p.Name == propertyName);
        }

        public static PropertyInfo GetCanReadProperty(this Type type, string propertyName, BindingFlags bindingFlags)
        {
            var property = type.GetCashedProperty(propertyName, bindingFlags);
            return property != null && property.CanRead ? property : null;
        }

        #endregion

        #region saved state

        public static SavedStateItem ToSavedItem(object value)
        {
            var persistent = value as IPersistentState;
            if (persistent == null)
                return new SavedStateItem { Value = value };
            return new SavedStateItem { Value = persistent.SaveState(), StateOwnerType = value.GetType() };
        }

        public static object FromSavedItem(SavedStateItem item)
        {
            if (item.StateOwnerType == null)
                return item.Value;
            var value = item.StateOwnerType.CreateInstance();
            ((IPersistentState)value).RestoreState(item.Value);
            return value;
        }

        #endregion

        #region dump

        /// <summary>
        /// One "Name: value" line per public property, nested settings indented below their name;
        /// properties tagged SkipDump are left out.
        /// </summary>
        public static string DumpProperties(BaseClass instance, string indent, StringBuilder text)
        {
            text = text ?? new StringBuilder();
            if (instance == null)
                return text.ToString();
            foreach (var property in instance.GetType().GetCachedProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!property.CanRead || property.FindFirstAttribute<SkipDumpAttribute>() != null)
                    continue;
                object value = property.GetValue(instance, null);
                var nested = value as BaseClass;
                if (nested != null)
                {
                    text.AppendLine(indent + property.Name + ":");
                    DumpProperties(nested, indent + "  ", text);
                    continue;
                }
                text.AppendLine(indent + property.Name + ": " + value);
            }
            return text.ToString();
        }

        #endregion

        #region serialization

        static Type[] s_knownTypes;

        /// <summary>
        /// Every data contract or serializable class of the check tree (each concrete BaseClass of this
        /// library), so that a node is read back as the kind it was written as.
        /// </summary>
        static Type[] KnownTypes
        {
            get
            {
                return s_knownTypes ?? (s_knownTypes = typeof(BaseClass).Assembly.GetTypes()
                    .Where(t => !t.IsAbstract && !t.ContainsGenericParameters && typeof(BaseClass).IsAssignableFrom(t)
                        && (t.IsDefined(typeof(DataContractAttribute), false) || t.IsSerializable))
                    .ToArray());
            }
        }

        public static string DCSerilalize(object instance)
        {
            var serializer = new DataContractSerializer(instance.GetType(), KnownTypes);
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true }))
            {
                serializer.WriteObject(writer, instance);
            }
            return text.ToString();
        }

        public static T DCDeserialize<T>(string xml)
        {
            var serializer = new DataContractSerializer(typeof(T), KnownTypes);
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                return (T)serializer.ReadObject(reader);
            }
        }

        public static byte[] BinSerialize(this object instance)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, instance);
                return stream.ToArray();
            }
        }

        public static T BinDeserialize<T>(this byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }

        /// <summary>
        /// A deep copy made through binary serialization.
        /// </summary>
        public static T Clone<T>(this T instance) where T : class
        {
            return instance.BinSerialize().BinDeserialize<T>();
        }

        #endregion

        #region engines

        public static ConnectionOptions GetConnectionOptions(ComputerInfoWrapper computer)
        {
            // WMI refuses credentials on a connection to the local machine.
            bool credentials = !IsCurrentHost(computer.Name) && !string.IsNullOrWhiteSpace(computer.UserName);
            // every value through the constructor: Mono's ConnectionOptions has no working setters
            return new ConnectionOptions(null, credentials ? computer.UserName : null, credentials ? computer.Password : null, null,
                ImpersonationLevel.Impersonate, AuthenticationLevel.Unchanged, true, null, TimeSpan.MaxValue);
        }

        /// <summary>
        /// Bytes in one unit.
        /// </summary>
        public static ulong GetMultiplier(UMTypes unit)
        {
            switch (unit)
            {
                case UMTypes.MB:
                    return 1024UL * 1024;
                case UMTypes.GB:
                    return 1024UL * 1024 * 1024;
                default:
                    return 1024UL;
            }
        }

        /// <summary>
        /// The text of a shell script to run through SSH, with Unix line ends.
        /// </summary>
        public static string LoadSshScript(string script, string name)
        {
            NSMLog.LogInfo("SSH script: {0}", name);
            return script.Replace("\r\n", "\n");
        }

        /// <summary>
        /// The command, or an exception with its error text when it failed without output.
        /// </summary>
        public static SshCommand ThrowException(SshCommand command)
        {
            if (command.ExitStatus != 0 && string.IsNullOrWhiteSpace(command.Result) && !string.IsNullOrWhiteSpace(command.Error))
                throw new Exception(command.Error.Trim());
            return command;
        }

        [DllImport("advapi32.dll")]
        static extern int LsaNtStatusToWinError(int status);

        /// <summary>
        /// Throws the Windows error of a failed LSA call's status.
        /// </summary>
        public static void ThrowWin32Exception(int status)
        {
            if (status != 0)
                throw new Win32Exception(LsaNtStatusToWinError(status));
        }

        /// <summary>
        /// True when host names this machine: ".", localhost, its name, or one of its addresses.
        /// </summary>
        public static bool IsCurrentHost(string host)
        {
            if (string.IsNullOrWhiteSpace(host))
                return false;
            host = host.Trim();
            if (host == "." || string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase))
                return true;
            string shortName = host.Split('.')[0];
            if (string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(host, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase)
                || (!IsAddress(host) && string.Equals(shortName, Environment.MachineName, StringComparison.OrdinalIgnoreCase)))
                return true;
            try
            {
                var local = NetworkInterface.GetAllNetworkInterfaces()
                    .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                    .Select(a => a.Address)
                    .ToList();
                return Dns.GetHostAddresses(host).Any(a => IPAddress.IsLoopback(a) || local.Contains(a));
            }
            catch (Exception ex)
            {
                NSMLog.LogInfo("IsCurrentHost({0}): {1}", host, ex.Message);
                return false;
            }
        }

        static bool IsAddress(string host)
        {
            IPAddress address;
            return IPAddress.TryParse(host, out address);
        }

        #endregion
    }
}
