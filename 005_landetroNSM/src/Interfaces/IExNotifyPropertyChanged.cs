/*
 * Extends INotifyPropertyChanged with a switch that holds back change events, calls that raise
 * them for one or all properties, and a hook through which a child reports its changes.
 */
using System.ComponentModel;

namespace landetro.NSM.Interfaces
{
    /// <summary>
    /// Extended version of INotifyPropertyChanged that allows suspending and raising change notifications
    /// </summary>
    //------------------------------------------------------
    //------------------------------------------------------
    public interface IExNotifyPropertyChanged: INotifyPropertyChanged
    {
        bool SuspendRaisePropertyChanged { get; set; }
        void RaiseAllPropertiesChanged();
        void RaisePropertyChanged(string propertyName);
        void ChildPropertyChanged(object childInstance, string propertyValue); 
    }
}
