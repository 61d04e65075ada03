/*
 * Models a tree of SNMP OIDs, where each node holds a dotted OID string, a name, its children and
 * an optional parent link. Lookups walk the tree depth-first and return the first match in child
 * order. AddChild and TreeMerge build or combine trees but set no parent links, so AdjustParents
 * must run before FullName can climb to the root. ChangeOidPart rewrites a node's OID and pushes
 * the same prefix change down to its descendants, and CompareOid orders siblings by the numeric
 * value of their last component.
 */
using System;
using System.Collections.Generic;

namespace renrorel.SnmpInfo
{
	[Serializable]
	public class SnmpOid
	{
		/// <summary>
		/// Set only through AdjustParents or the ParentObj setter; it is null at the root and on
		/// nodes not yet adjusted.
		/// </summary>
		private SnmpOid m_parentObj;
		private string m_oid;
		private string m_name;
		private List<SnmpOid> m_subItems;

		public SnmpOid()
		{
			m_subItems = new List<SnmpOid>();
		}

		public SnmpOid LookupOid(string oid)
		{
			SnmpOid oidFound = null;

			// Exact, case-sensitive match; the node itself is checked before its children.
			if (oid == Oid)
			{
				oidFound = this;
			}
			else
			{
				foreach (SnmpOid childOid in SubItems)
				{
					oidFound = childOid.LookupOid(oid);
					if (oidFound != null)
					{
						break;
					}
				}
			}

			return oidFound;
		}

		public SnmpOid LookupOidByLastNumber(string oidPart)
		{
			SnmpOid oidFound = null;

			if (Oid.EndsWith("." + oidPart))
			{
				oidFound = this;
			}
			else
			{
				foreach (SnmpOid childOid in SubItems)
				{
					oidFound = childOid.LookupOidByLastNumber(oidPart);
					if (oidFound != null)
					{
						break;
					}
				}
			}

			return oidFound;
		}

		public SnmpOid LookupOidByName(string name)
		{
			SnmpOid oidFound = null;

            try
            {
                // Case-insensitive equality on this node's own Name, not the dotted FullName.
                if (String.Compare(name, Name, true) == 0)
                {
                    oidFound = this;
                }
                else
                {
                    foreach (SnmpOid childOid in SubItems)
                    {
                        oidFound = childOid.LookupOidByName(name);
                        if (oidFound != null)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                oidFound = null;
                LANDETROLog.LogException(exc);
            }

			return oidFound;
		}

		public SnmpOid LookupOidByFullName(string fullName)
		{
			SnmpOid oidFound = null;

            try
            {
                // FullName is rebuilt by climbing parents at each visited node, so nodes below the
                // root can match only after AdjustParents.
                if (String.Compare(fullName, FullName, true) == 0)
                {
                    oidFound = this;
                }
                else
                {
                    foreach (SnmpOid childOid in SubItems)
                    {
                        oidFound = childOid.LookupOidByFullName(fullName);
                        if (oidFound != null)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                oidFound = null;
                LANDETROLog.LogException(exc);
            }

            return oidFound;
		}

        public List<SnmpOid> LookupOidsByName(string name)
        {
            List<SnmpOid> lstOids = null;
            
            lstOids = new List<SnmpOid>();

            try
            {
                // Unlike the single lookups, this collects every node whose Name starts with the
                // text, ignoring case, in pre-order. A null Name here throws, and the catch
                // returns an empty list for this whole subtree.
                if (Name.StartsWith(name, StringComparison.CurrentCultureIgnoreCase))
                {
                    lstOids.Add(this);
                }

                foreach (SnmpOid childOid in SubItems)
                {
                    lstOids.AddRange(childOid.LookupOidsByName(name));
                }
            }
            catch (Exception exc)
            {
                lstOids.Clear();
                LANDETROLog.LogException(exc);
            }

            return lstOids;
        }

		/// <summary>
		/// Turns names into dotted paths top-down: root "a", child "b" and grandchild "c" become
		/// "a", "a.b" and "a.b.c". Each child is renamed before recursing, so grandchildren receive
		/// the full path. Every call prefixes again, so a second run doubles the prefixes.
		/// </summary>
		public void AdjustPartialNames()
		{
            try
            {
                foreach (SnmpOid childOid in SubItems)
                {
                    childOid.Name = Name + "." + childOid.Name;

                    childOid.AdjustPartialNames();
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }
		}

        public void ChangeOidPart(string newOidPart, string oldOidPart)
        {
            try
            {
                string oldOid = Oid;
                // String.Replace changes every occurrence of oldOidPart anywhere in the OID;
                // descendants then receive the same prefix change.
                string newOid = oldOid.Replace(oldOidPart, newOidPart);

                m_oid = newOid;

                ReplaceOidPart(oldOid, newOid);
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }
        }

        public void ChangeOidPart(string newOidPart)
        {
            try
            {
                string oldOid = Oid;
                string newOid = oldOid.Substring(0, oldOid.LastIndexOf("."));
                newOid = newOid + "." + newOidPart;

                m_oid = newOid;

                ReplaceOidPart(oldOid, newOid);
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }
        }

        private void ReplaceOidPart(string oldPart, string newPart)
        {
            try
            {
                foreach (SnmpOid childOid in SubItems)
                {
                    childOid.m_oid = newPart + childOid.m_oid.Substring(oldPart.Length);

                    childOid.ReplaceOidPart(oldPart, newPart);
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }
        }

        /// <summary>
        /// Returns an existing child when one matches, and otherwise creates one under this node's
        /// OID. A non-empty name matches by exact name; an empty name matches by the last OID
        /// component. A warning for two empty arguments is logged, but processing continues. Null
        /// is returned only on an exception.
        /// </summary>
        public SnmpOid AddChild(string oidPart, string name)
        {
            try
            {
                if (oidPart.Length == 0 && name.Length == 0)
                {
                    LANDETROLog.LogWarning("Invalid data passed to add child.");
                }

                for (int i = 0; i < SubItems.Count; i++)
                {
                    SnmpOid child = SubItems[i];

                    if (name.Length > 0)
                    {
                        if (name == child.Name)
                        {
                            return child;
                        }
                    }
                    else
                    {
                        if (child.Oid.EndsWith("." + oidPart))
                        {
                            // In this branch name is empty, so a null child name becomes "".
                            if (child.Name == null)
                            {
                                child.Name = name;
                            }
                            return child;
                        }
                    }
                }

                SnmpOid newChild = new SnmpOid();

                newChild.Name = name;
                newChild.Oid = Oid + "." + oidPart;

                SubItems.Add(newChild);

                return newChild;
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }
            return null;
        }

        /// <summary>
        /// Sets ParentObj on every descendant, recursing depth-first from this node.
        /// </summary>
        public void AdjustParents()
        {
            foreach (SnmpOid child in m_subItems)
            {
                child.ParentObj = this;
                child.AdjustParents();
            }
        }

        public string ParentOid
        {
            get
            {
                int index = Oid.LastIndexOf('.');
                if (index < 0)
                {
                    return "";
                }

                return Oid.Substring(0, index);
            }
        }

        public string Oid
        {
            get
            {
                return m_oid;
            }

            set
            {
                m_oid = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }

            set
            {
                m_name = value;
            }
        }

        public string FullName
        {
            get
            {
                // Climbs ParentObj links to the root, prepending each name with a dot, so leaf "c"
                // under "b" under "a" gives "a.b.c".
                SnmpOid curObj;
                string name = Name;

                curObj = this;

                while (curObj.ParentObj != null)
                {
                    curObj = curObj.ParentObj;

                    name = curObj.Name + "." + name;
                }

                return name;
            }
        }

        public List<SnmpOid> SubItems
        {
            get
            {
                return m_subItems;
            }
        }

        public SnmpOid ParentObj
        {
            get
            {
                return m_parentObj;
            }

            set
            {
                m_parentObj = value;
            }
        }

        /// <summary>
        /// Merges secondOid into firstOid in place when both have the same OID; otherwise firstOid
        /// comes back untouched. Children of the second that are not found in the first's subtree
        /// are appended by reference, so both trees then share those nodes. The first's children
        /// are sorted with CompareOid, and each one with a counterpart is merged recursively.
        /// Parent links are not updated.
        /// </summary>
        public static SnmpOid TreeMerge(SnmpOid firstOid, SnmpOid secondOid)
        {
            if (firstOid.Oid == secondOid.Oid)
            {
                for (int i = 0; i < secondOid.SubItems.Count; i++)
                {
                    SnmpOid child = secondOid.SubItems[i];

                    // LookupOid searches the whole subtree, including firstOid itself, not only
                    // its direct children.
                    if (firstOid.LookupOid(child.Oid) == null)
                    {
                        firstOid.SubItems.Add(child);
                    }
                }

                firstOid.SubItems.Sort(CompareOid);

                for (int i = 0; i < firstOid.SubItems.Count; i++)
                {
                    SnmpOid child = firstOid.SubItems[i];
                    SnmpOid otherChild = secondOid.LookupOid(child.Oid);

                    if (otherChild != null)
                    {
                        TreeMerge(child, otherChild);
                    }
                }
            }

            return firstOid;
        }

        /// <summary>
        /// Sort Oids symantically
        /// </summary>
        public static int CompareOid(SnmpOid x, SnmpOid y)
        {
            try
            {
                // Compares numeric last components, so "1.3.9" sorts before "1.3.10" (9 - 10 =
                // -1), which a string compare would reverse. An index of 0 or -1 uses the whole
                // OID.
                int index = x.Oid.LastIndexOf(".");
                string xLast = x.Oid.Substring(index > 0 ? index + 1 : 0);

                index = y.Oid.LastIndexOf(".");
                string yLast = y.Oid.Substring(index > 0 ? index + 1 : 0);

                int val1 = int.Parse(xLast);
                int val2 = int.Parse(yLast);

                return val1 - val2;
            }
            catch
            {
                // If either last component is not an integer, int.Parse throws and the full OID
                // strings are compared instead, culture-sensitively.
                return x.Oid.CompareTo(y.Oid);
            }
        }
	}
}
