/*
 * Groups computers under a domain name; its computer list is created on first read, so the getter
 * never returns null.
 */
using System.Collections.Generic;

namespace CommonUtils.Computers
{
    public class Domain
    {
        private string               name;
        private List<Computer>       computers;

        public string Name 
        {
            get {
                return name;
            }

            set {
                name = value;
            }
        }

        public List<Computer> Computers 
        {
            get {
                // A null assigned through the setter is replaced by a new empty list on the next
                // read.
                if (computers == null) {
                    computers = new List<Computer>();
                }

                return computers;
            }

            set {
                computers = value;
            }
        }

        public void Refresh()
        {
            EnumerateComputers.RetrieveComputers(this);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
