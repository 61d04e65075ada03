/*
 * Holds one computer's name, operating system version, server type and a selection flag. The
 * public parameterless constructor and read/write properties let XmlSerializer store it in a
 * domain's computer list.
 */
namespace CommonUtils.Computers
{
    public class Computer
    {
        private string              name;
        private string              osVersion;
        private EnumerateComputers.ServerType   serverType;
        private bool                selected;

        public Computer()
        {
            selected = false;
        }

        public string Name
        {
            get {
                return name;
            }

            set {
                name = value;
            }
        }

        public string OsVersion
        {
            get {
                return osVersion;
            }

            set {
                osVersion = value;
            }
        }

        public EnumerateComputers.ServerType ServerType
        {
            get {
                return serverType;
            }

            set {
                serverType = value;
            }
        }

        public bool Selected
        {
            get {
                return selected;
            }

            set {
                selected = value;
            }
        }

        /// <summary>
        /// Lists that display objects show the computer's name through this method.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
