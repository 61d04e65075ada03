/*
 * Base for a check's full property set with typed custom settings, plus the factory that turns a
 * properties object into its check.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Checks;
using landetro.NSM.Interfaces;

namespace landetro.NSM.Properties
{
    [Serializable]
    [DataContract]
    public abstract class CheckAllProperties<T> : AllProperties, ICheckAllProperties where T : CustomCheckPropeties
    {
        public override CheckPropeties CustomPropertiesObject
        {
            get { return CustomProperties; }
        }

        [EnsureNotNull]
        [DataMember]
        public T CustomProperties
        {
            get { return GetProperty<T>(() => CustomProperties); }
            set { SetProperty<T>(() => CustomProperties, value); }
        }

        /// <summary>
        /// Reads CheckType from the runtime subclass and calls that type's (Guid, Guid)
        /// constructor, with this Id becoming the check's PropertiesId. Returns null when the
        /// attribute is absent or the created type is not a Check.
        /// </summary>
        public Check CreateCheck(Guid computerID)
        {
            var currentType = GetType();
            var attr = Ex.FindFirstAttribute<CheckTypeAttribute>(currentType, false);
            if (attr == null)
            {
                return null;
            }

            var checkType = attr.CheckType;
            var objs = new object[] { Id, computerID };
            var check = Activator.CreateInstance(checkType, objs) as Check;
            return check;
        }
    }
}
