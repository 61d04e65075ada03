/*
 * Keeps the tree of folder and check settings, rooted at PropertiesRoot and stored as an XML file
 * in a Data folder beside the executing assembly. Loading and saving both run under the same named
 * mutex. Instance loads the tree once and caches it, while ServiceInstance reads a fresh copy on
 * every access. Static helpers climb from a node to its ancestors through IChild.Parent. Instance
 * methods walk Children depth-first to find nodes by id, by GeneralPropeties id or by reference,
 * to list check ids, and to switch Enable on whole subtrees.
 */
namespace landetro.NSM.Properties
{
    using landetro.NSM.Attributes;
    using landetro.NSM.Checks;
    using landetro.NSM.Interfaces;
    using Logic;
    using MiscUtils;
    using renrorel;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Collections.Generic;
    using System.Linq;
    using MiscUtils.Sync;

    [Serializable, DataContract]
    [CT("Folder properties")]
    public class FolderAllProperties : AllProperties
    {
        public System.Nullable<bool> IsNewAndRootFolder
        {
            get;
            set;
        }

        /// <summary>
        /// Returns IsNewAndRootFolder when it is set. When it is unset, returns true only if a
        /// direct child of the loaded root has this Id, so deeper folders count as non-root. The
        /// two negations cancel, since r holds the opposite of the answer. Reading this can trigger
        /// loading the root through Instance.
        /// </summary>
        public bool IsRootFolder
        {
            get
            {
                bool r;
                if (IsNewAndRootFolder.HasValue)
                {
                    r = !IsNewAndRootFolder.Value;
                }
                else
                {
                    r = null == PropertiesRoot.Instance.Children.FirstOrDefault((p) => p.Id == this.Id);
                }
                return !r;
            }
        }
    }

    [Serializable, DataContract]
    public class PropertiesRoot : AllProperties
    {
        #region INSTANCE
        /// <summary>
        /// Filled on the first Instance access and reused after that.
        /// </summary>
        static private PropertiesRoot __root;
        static public PropertiesRoot Instance
        {
            get
            {
                return __root ?? (__root = PropertiesRoot.Read());
            }
        }
        #endregion
        public static readonly string OUTPUT_PATH = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName;
        public static readonly string DATA_PATH = Path.Combine(OUTPUT_PATH, "Data");
        private static readonly string OUTPUT_FILE_NAME = Path.Combine(DATA_PATH, "GFINSM_Checks_Properties.xml");

        /// <summary>
        /// Holds the CHECK_MONITORING mutex while reading, so the read does not overlap Save. A
        /// missing file, or one that fails to deserialize, yields a new empty root. On failure the
        /// bad file is first copied to a .bak beside it, overwriting any earlier backup. Both
        /// errors are logged rather than thrown.
        /// </summary>
        private static PropertiesRoot Read()
        {
            PropertiesRoot __instance = null;
            var mtx = new SafeMutex(MutexNames.CHECK_MONITORING);
            try
            {
                mtx.WaitOne();
                if (File.Exists(OUTPUT_FILE_NAME))
                {
                    try
                    {
                        string s = File.ReadAllText(OUTPUT_FILE_NAME);
                        __instance = Ex.DCDeserialize<PropertiesRoot>(s);
                    }
                    catch (Exception e)
                    {
                        e.LogException();
                        try
                        {
                            File.Copy(OUTPUT_FILE_NAME, OUTPUT_FILE_NAME + ".bak", true);
                        }
                        catch (Exception copyError)
                        {
                            copyError.LogException();
                        }
                    }
                }
                if (null == __instance)
                {
                    __instance = new PropertiesRoot();
                }
            }
            finally
            {
                // Runs in finally so the mutex is released even when the read throws.
                mtx.Release();
            }
            return __instance;
        }

        /// <summary>
        /// Walks up IChild.Parent links until it meets an AllProperties, skipping any other parent
        /// objects in between; the instance itself is never returned. Returns null once the chain
        /// reaches an object that is not IChild, including null.
        /// </summary>
        public static AllProperties GetAllPropertiesParent(object instance)
        {
            IChild child = instance as IChild;
            if (null == child)
            {
                return null;
            }
            object parent = child.Parent;
            AllProperties r = parent as AllProperties;
            if (null != r)
            {
                return r;
            }
            return GetAllPropertiesParent(parent);
        }

        /// <summary>
        /// A node's own ActionEvents win unless they are absent or marked InheritFromParent;
        /// otherwise the search repeats on the nearest AllProperties ancestor. Example: a check
        /// marked InheritFromParent under a folder with its own events gets the folder's events.
        /// Returns null when no ancestor has usable events.
        /// </summary>
        public static ActionEvents GetActionEvents(AllProperties instance)
        {
            if (instance == null)
            {
                return null;
            }
            ActionEvents R = instance.ActionEvents;
            if (null != R && !R.InheritFromParent)
            {
                return R;
            }
            AllProperties parent = PropertiesRoot.GetAllPropertiesParent(instance);
            if (null == parent)
            {
                return null;
            }
            return PropertiesRoot.GetActionEvents(parent);
        }

        /// <summary>
        /// Not cached: every access rereads the file, giving a copy separate from Instance.
        /// </summary>
        public static PropertiesRoot ServiceInstance { get { return Read(); } }

        /// <summary>
        /// Adds the ids of ICheckAllProperties nodes without looking inside them, and recurses only
        /// into other nodes such as folders.
        /// </summary>
        private static void GetCheckPropertiesList(AllProperties parent, List<Guid> list)
        {
            foreach (var l in parent.Children)
            {
                if (l is landetro.NSM.Interfaces.ICheckAllProperties)
                {
                    list.Add(l.Id);
                }
                else GetCheckPropertiesList(l, list);
            }
        }
        /// <summary>
        /// A preorder search that can match the starting node itself; the first match wins.
        /// </summary>
        private static AllProperties FindProperties(AllProperties parent, Guid id)
        {
            if (parent == null) return null;
            if (parent.Id == id) return parent;
            AllProperties IFA;
            foreach (var l in parent.Children)
            {
                IFA = FindProperties(l, id);
                if (null != IFA) return IFA;
            }
            return null;
        }

        /// <summary>
        /// Serializes the whole tree to a temp file, then replaces the data file under the same
        /// mutex that Read uses. Path.GetTempFileName returns a full path, so Path.Combine yields
        /// that path unchanged and the temp file sits in the system temp folder. The old file is
        /// deleted first because File.Copy without overwrite throws when the target exists.
        /// </summary>
        public void Save()
        {
            var mtx = new SafeMutex(MutexNames.CHECK_MONITORING);
            try
            {
                mtx.WaitOne();
                string tempX = Path.Combine(OUTPUT_PATH, Path.GetTempFileName());
                string xml = Ex.DCSerilalize(this);
                File.WriteAllText(tempX, xml);
                if (File.Exists(OUTPUT_FILE_NAME)) File.Delete(OUTPUT_FILE_NAME);
                File.Copy(tempX, OUTPUT_FILE_NAME);
                File.Delete(tempX);
            }
            finally
            {
                mtx.Release();
            }
        }

        /// <summary>
        /// Finds the node whose GeneralPropeties has the given Id, then that node's parent, and
        /// returns the parent's GeneralPropeties. Returns null if either step finds nothing.
        /// </summary>
        public GeneralPropeties FindParent(GeneralPropeties generalPropeties)
        {
            AllProperties parent = GetAllProperties((AllProperties)this, generalPropeties);
            if (null == parent)
            {
                return null;
            }
            parent = this.FindParent(parent);
            if (null == parent)
            {
                return null;
            }
            return parent.GeneralPropeties;
        }

        public AllProperties GetAllProperties(GeneralPropeties generalPropeties)
        {
            return GetAllProperties(this, generalPropeties);
        }

        /// <summary>
        /// Searches only the descendants of allProp, never allProp itself, matching on
        /// GeneralPropeties.Id. The foreach casts every child to AllProperties.
        /// </summary>
        private AllProperties GetAllProperties(AllProperties allProp, GeneralPropeties generalPropeties)
        {
            Guid idToCheck = generalPropeties.Id; AllProperties result;
            foreach (AllProperties childAllFolderProperties in allProp.Children)
            {
                if (childAllFolderProperties.GeneralPropeties.Id == idToCheck)
                {
                    return childAllFolderProperties;
                }
                result = GetAllProperties(childAllFolderProperties, generalPropeties);
                if (null != result)
                {
                    return result;
                }
            }
            return null;
        }

        public AllProperties FindParent(AllProperties allProperties)
        {
            return this.FindParent(this, allProperties);
        }

        /// <summary>
        /// Matches by reference, not by Id. Returns the node whose Children holds allProperties, or
        /// null when allProperties is outside the tree or is the root itself.
        /// </summary>
        private AllProperties FindParent(AllProperties parent, AllProperties allProperties)
        {
            if (parent == null) return null;
            if (allProperties == this) return null;
            AllProperties IFA;
            foreach (AllProperties l in parent.Children)
            {
                if (l == allProperties) return parent;
                IFA = FindParent(l, allProperties);
                if (null != IFA) return IFA;
            }
            return null;
        }

        /// <summary>
        /// Applies to selectedItem and every descendant. Folders are left unchanged by
        /// EnableDisable, but their children are still visited.
        /// </summary>
        public void EnableDisableAll(AllProperties selectedItem, bool enable)
        {
            this.EnableDisable(selectedItem, enable);
            foreach (AllProperties child in selectedItem.Children)
            {
                EnableDisableAll(child, enable);
            }
        }

        /// <summary>
        /// Only non-folder nodes get the flag change; null and FolderAllProperties inputs are
        /// ignored.
        /// </summary>
        public void EnableDisable(AllProperties selectedItem, bool enable)
        {
            if (selectedItem == null)
            {
                return;
            }
            if (selectedItem is FolderAllProperties)
            {
                return;
            }
            selectedItem.GeneralPropeties.Enable = enable;
        }

        public AllProperties FindProperties(Guid id)
        {
            return FindProperties(this, id);
        }

        public Guid[] GetCheckPropertiesList()
        {
            List<Guid> R = new List<Guid>();
            GetCheckPropertiesList(this, R);
            return R.ToArray();
        }
    }
}
