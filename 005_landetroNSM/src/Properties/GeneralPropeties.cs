/*
 * Holds the general settings of an item: its name, description, failure threshold and enabled
 * flag, each kept through GetProperty/SetProperty. The only custom rule is the default Name, which
 * depends on the parent. A folder parent gives a translated "New folder". Otherwise the CT
 * description of the custom properties object is used, falling back to a translated "New check".
 */
using System;
using landetro.NSM.Engine;
using System.Runtime.Serialization;
using landetro.NSM.Checks;
using System.ComponentModel;
using landetro.NSM.Attributes;
using landetro.NSM.Interfaces;
using System.Linq.Expressions;

namespace landetro.NSM.Properties
{
    [Serializable, DataContract, CD("General properties"), TPC("General")]
    [CT("General properties")]
    public class GeneralPropeties : CheckPropeties
    {
        /// <summary>
        /// Name has no DefaultValue attribute; its default comes from GetDefaultValue below.
        /// </summary>
        [DataMember, NotNullOrWhiteSpace]
        public string Name
        {
            get
            {
                return GetProperty(() => Name);
            }
            set
            {
                SetProperty(() => Name, value);
            }
        }

        [DataMember]
        public string Description 
        {
            get
            {
                return GetProperty(() => Description);
            }
            set
            {
                SetProperty(() => Description, value);
            }
        }

        [DataMember, DefaultValue(1), MinimIntValue(1)]
        public int FailAfter
        {
            get
            {
                return GetProperty(() => FailAfter);
            } 
            set
            {
                SetProperty(() => FailAfter, value);
            }
        }

        [DataMember, DefaultValue(true)]
        public bool Enable
        {
            get
            {
                return GetProperty(() => Enable);
            }
            set
            {
                SetProperty(() => Enable, value);
            }
        }

        protected override object GetDefaultValue(object instance, string propertyName, out bool hasDefaultValue)
        {
            if (Ex.OR(propertyName, () => Name))
            {
                // The folder test uses the parent of instance, while the title lookup below goes
                // through the parent of this object.
                var parent = (instance as IChild).Parent;
                
                string name;
                if (parent is FolderAllProperties)
                {
                    name = Ex.Translate("New folder");
                }
                else
                {
                    name = Ex.Translate("New check");
                    // Any exception while reading the title is logged, and the translated "New
                    // check" is kept.
                    try
                    {
                        var child = this as IChild;
                        // Each step tolerates null: a missing IChild, a parent that is not
                        // AllProperties, or no custom properties object all leave the fallback
                        // name.
                        var all=child == null ? null : child.Parent as AllProperties;
                        var customProperties = all == null ? null : all.CustomPropertiesObject;
                        if (customProperties != null)
                        {
                            var r = Ex.FindDescription<CTAttribute>(customProperties);
                            // A blank or whitespace description keeps "New check".
                            if (!String.IsNullOrWhiteSpace(r)) {
                                name = r; 
                            }
                        }
                    }
                    catch(Exception e)
                    {
                        NSMLog.LogException(e);
                    }
                }

                // Name always reports a default here, so the base is never consulted for it.
                hasDefaultValue = true;
                return name;
            }
            
            return base.GetDefaultValue(instance, propertyName, out hasDefaultValue);
        }

    }
}
