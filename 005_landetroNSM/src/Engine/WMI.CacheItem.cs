using System;
using System.Management;
using System.Linq;
using System.Collections.ObjectModel;
using landetro.NSM.Interfaces;

namespace landetro.NSM.Engine
{    
    public partial class WMI
    {
        /// <summary>
        /// A cached item is a collection of management objects fully processed using the minimium field queries
        /// The read of this cached item is based only on the ManagementScope path and store it in the hash. 
        /// If the full read (from the path) is fresh then is not read again. 
        /// This process ensures a faster read of these minimal fields for each server read (since usually one workflow reads all servers). 
        /// </summary>
        private class cacheItem<T_MOW> where T_MOW : class, IWMI_MOW
        {
            public cacheItem()
            {
                MOWList = new ObservableCollection<T_MOW>();
                MOWList.CollectionChanged += ManagementList_CollectionChanged;
            }

            void ManagementList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
            {
                LastRead = DateTime.UtcNow;
            }

            public string ItemPath
            {
                get; set;
            }

            public ObservableCollection<T_MOW> MOWList
            {
                get; set;
            }

            public DateTime LastRead
            {
                get;set;
            }
        }
    }
}
