/*
 * Keeps the values of derived settings objects in a dictionary keyed by property and adds change
 * notification, validation, defaults, parent links and state snapshots around it. Derived
 * properties call GetProperty and SetProperty; every stored change raises a notification for that
 * property and for NoError, and each notification is passed to the parent before local subscribers
 * get it. The constructor loads defaults from the GetDefaultValue hook or DefaultValueAttribute,
 * and EnsureNotNull properties get a new instance on first read. NoError walks all properties
 * through the IDataErrorInfo indexer. SaveState, RestoreState and CopyData touch only the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using landetro.NSM.Attributes;
using landetro.NSM.Interfaces;


namespace landetro.NSM
{
    /// <summary>
    /// General purpose base class with implementations of INotifyPropertyChanged, IDataErrorInfo, IExDataWarningInfo and IPersistentState.
    /// Supports special attributes EnsureNotNullAttribute, SkipDefaultValueAttribute, SkipDataErrorVerifyAttribute
    /// </summary>
    [DataContract, Serializable]
    public class BaseClass :
        IExNotifyPropertyChanged,
        IIdentifiable,
        IChild,
        IParent,
        IExDataErrorInfo,
        IExDataWarningInfo,
        IPersistentState
    {

        /// <summary>
        /// Includes non-public instance members, so the reflection loops in LoadDefaultvalues,
        /// NoError, Reparent and RaiseAllPropertiesChanged visit protected and private properties
        /// as well as public ones.
        /// </summary>
        const BindingFlags bindingFlags = BindingFlags.FlattenHierarchy | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Holds every value set through SetProperty, keyed by the string derived from the property
        /// expression; an entry is removed when a property is set back to its type's default, so an
        /// absent key reads as default(T).
        /// </summary>
        Dictionary<string, object> _propertiesValue = null;

        /// <summary>
        /// Marked NonSerialized, so a binary-deserialized copy starts with no parent until
        /// IChild.Parent is assigned again, for example by Reparent or by a parent reading the
        /// property through GetProperty.
        /// </summary>
        [NonSerialized]
        object _parent = null;

        /// <summary>
        /// Nesting counter changed by the SuspendRaisePropertyChanged setter; it is kept at zero or
        /// above.
        /// </summary>
        [NonSerialized]
        int suspendCount = 0;

        public BaseClass()
        {
            // Id reads Guid.Empty while nothing is stored for it, so each new object receives a
            // fresh Guid.
            if (Id == Guid.Empty)
                Id = Guid.NewGuid();
            // Runs from the base constructor, so overrides of LoadDefaultvalues and
            // GetDefaultValue execute before any derived constructor body.
            LoadDefaultvalues(true);
        }

        /// <summary>
        /// Replaces this object's stored values with another instance's; entries are assigned by
        /// reference, so reference-type values end up shared by both objects, and IChild values
        /// keep their old Parent until read through GetProperty here.
        /// </summary>
        public void CopyData(BaseClass from)
        {
            // Clearing first means keys the source lacks read as defaults afterwards.
            propertiesValue.Clear();
            foreach (string key in from.propertiesValue.Keys)
            {
                propertiesValue[key] = from.propertiesValue[key];
            }
            (this as IExNotifyPropertyChanged).RaiseAllPropertiesChanged();
        }

        Dictionary<string, object> propertiesValue
        {
            get
            {
                return Ex.NotNull(ref _propertiesValue);
            }
        }

        /// <summary>
        /// Backing field of the explicit PropertyChanged event; NonSerialized, so subscribers are
        /// not serialized with the object.
        /// </summary>
        [NonSerialized]
        PropertyChangedEventHandler _propertyChangedHandler = null;

        /// <summary>
        /// Stores a value and notifies. Example for an int property holding 5: setting 5 returns at
        /// the equality check with no event; setting 0 removes the key, so later reads give 0;
        /// setting 7 stores 7. Removal and storing both end by raising changes for this property
        /// and for NoError.
        /// </summary>
        protected void SetProperty<T>(Expression<Func<T>> propertyExpression, object value)
        {
            string propertyName = propertyExpression.N();
            object oldvalue = default(T);
            lock (propertiesValue)
            {
                if (propertiesValue.ContainsKey(propertyName))
                    oldvalue = (T)propertiesValue[propertyName];
            }

            // An unset key counts as default(T), so setting the default on an unset property does
            // nothing and raises nothing.
            if (Equals(oldvalue, value))
                return;

            object defValue = default(T);
            try
            {
                // A child value is parented to this object before it is stored, so its own change
                // notifications travel up to here.
                if (value is IChild) { (value as IChild).Parent = this; };
                lock (propertiesValue)
                {
                    // Reached only when the key exists, because setting the default on an absent
                    // key already returned above.
                    if (Equals(value, defValue) && propertiesValue.ContainsKey(propertyName))
                    {
                        propertiesValue.Remove(propertyName);

                        return;
                    }
                    propertiesValue[propertyName] = value;
                }
            }
            finally
            {
                // In finally, so both notifications still fire after the early return that removes
                // a key, and also when storing throws.
                this.As<IExNotifyPropertyChanged>().RaisePropertyChanged(propertyName);
                this.As<IExNotifyPropertyChanged>().RaisePropertyChanged(Ex.N(() => NoError));
            }
        }

        /// <summary>
        /// Reads a stored value, re-parenting an IChild value to this object on every read; for a
        /// null result on a property marked EnsureNotNull it creates, default-loads and stores a
        /// new instance before returning it.
        /// </summary>
        protected T GetProperty<T>(Expression<Func<T>> propertyExpression)
        {
            T value = default(T);
            string propertyName = propertyExpression.N();

            var currentType = GetType();
            lock (propertiesValue)
            {
                if (propertiesValue.ContainsKey(propertyName))
                {
                    value = (T)propertiesValue[propertyName];

                    if (value is IChild) { (value as IChild).Parent = this; };
                }
            }
            // Value types never take this branch, so an unset Guid or int simply reads as
            // default(T).
            if (value == null)
            {
                var prop = currentType.GetCashedProperty(propertyName, bindingFlags);
                var emptyAttribute = prop.FindFirstAttribute<EnsureNotNullAttribute>(true);
                if (emptyAttribute != null)
                {
                    object newInstance = null;
                    // string gets String.Empty; every other type is built from the property's
                    // declared type through CreateInstance.
                    if (typeof(string) == typeof(T))
                    {
                        newInstance = String.Empty;
                    }
                    else
                    {
                        var propInstance = prop.PropertyType;
                        newInstance = propInstance.CreateInstance();
                    }
                    value = (T)newInstance;
                    if (value is IChild) { (value as IChild).Parent = this; };
                    var baseClassValue = newInstance as BaseClass;
                    // A new BaseClass instance is filled with its declared defaults before being
                    // stored.
                    if (baseClassValue != null)
                        baseClassValue.LoadDefaultvalues(true);
                    // Storing goes through SetProperty, so the first read of such a property
                    // raises change notifications for it and for NoError.
                    SetProperty<T>(propertyExpression, value);
                }
            }

            return value;
        }


        protected virtual string ValidateProperty(string propertyName, object propertyValue, ref bool @continue)
        {
            return null;
        }


        public virtual void LoadTestValues()
        {

        }

        /// <summary>
        /// Assigns a default to each writable property found by reflection: a GetDefaultValue
        /// result wins, otherwise DefaultValueAttribute is used, e.g. [DefaultValue(5)] on an int
        /// property is written through its setter and stored as 5. When skipCustopProperties is
        /// true, properties marked SkipDefaultValue receive only hook defaults. Ends by raising a
        /// change for every property.
        /// </summary>
        public virtual void LoadDefaultvalues(bool skipCustopProperties)
        {
            // Paired with the false assignment at the end; the setter counts up and down, so the
            // two must stay balanced.
            this.As<IExNotifyPropertyChanged>().SuspendRaisePropertyChanged = true;

            var currentType = GetType();
            foreach (var prop in currentType.GetCachedProperties(bindingFlags))
            {
                if (!prop.CanWrite)
                    continue;

                bool hasDefaultValue = false;
                object defaultValue = null;
                try
                {
                    // Exceptions from the hook are swallowed and the property falls through to the
                    // attribute path.
                    defaultValue = GetDefaultValue(this, prop.Name, out hasDefaultValue);
                }
                catch
                {

                }
                if (hasDefaultValue)
                {
                    // Not inside a try, so a setter that throws on a hook default propagates out
                    // of LoadDefaultvalues and out of the constructor.
                    prop.SetValue(this, defaultValue, null);
                }
                else
                {
                    if (skipCustopProperties)
                    {
                        var skipInitAttribute = prop.FindFirstAttribute<SkipDefaultValueAttribute>(true);
                        if (skipInitAttribute != null)
                            continue;
                    }
                    var defAttribute = prop.FindFirstAttribute<System.ComponentModel.DefaultValueAttribute>(true);
                    if (defAttribute == null)
                        continue;
                    defaultValue = defAttribute.Value;
                    try
                    {
                        // A failure here, such as a value whose type does not fit the property, is
                        // logged and the loop continues.
                        prop.SetValue(this, defaultValue, null);
                    }
                    catch (Exception exp)
                    {
                        NSMLog.LogException(exp);
                    }
                }

            }

            this.As<IExNotifyPropertyChanged>().SuspendRaisePropertyChanged = false;
            this.As<IExNotifyPropertyChanged>().RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Hook for per-property defaults: set hasDefaultValue to true and return the value to
        /// bypass DefaultValueAttribute for that property.
        /// </summary>
        protected virtual object GetDefaultValue(object instance, string propertyName, out bool hasDefaultValue)
        {
            hasDefaultValue = false;
            return null;
        }

        #region IExDataWarningInfo Members

        string IExDataWarningInfo.this[string columnName]
        {
            get
            {
                return GetWarning(columnName);
            }
        }

        /// <summary>
        /// Hook returning a warning message for a property, exposed through the IExDataWarningInfo
        /// indexer; null means no warning.
        /// </summary>
        protected virtual string GetWarning(string propertyName)
        {
            return null;
        }

        #endregion

        #region IDataErrorInfo Members

        /// <summary>
        /// True only when the error indexer gives a blank result for every property that passes the
        /// two Ex.OR checks; stops at the first non-blank message. Reading it calls property
        /// getters, which can create EnsureNotNull instances.
        /// </summary>
        [SkipDump]
        public virtual bool NoError
        {
            get
            {
                var currentType = GetType();
                foreach (var prop in currentType.GetCachedProperties(bindingFlags))
                {
                    if (Ex.OR(prop.Name, () => NoError))
                        continue;

                    if (Ex.OR(prop.Name, () => (this as IChild).Parent))
                        continue;

                    String result = (this as IExDataErrorInfo)[prop.Name];
                    if (String.IsNullOrWhiteSpace(result))
                        continue;
                    else
                        return false; ;

                }
                return true;
            }
        }

        /// <summary>
        /// Object-level error text is always empty; errors are reported per property only.
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.Error
        {
            get
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Validation order for one property: a null property lookup or an Ex.OR match gives null;
        /// a value implementing IExDataErrorInfo yields "Error" when its NoError is false, unless
        /// the property has SkipDataErrorVerify; otherwise ValidateProperty runs, then each
        /// BaseValidatorAttribute in turn, and the first non-blank message is returned.
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.this[string columnName]
        {
            get
            {
                var currentType = GetType();
                var prop = currentType.GetCanReadProperty(columnName, bindingFlags);

                if (prop == null)
                    return null;

                if (Ex.OR(prop.Name, () => NoError))
                    return null;

                if (Ex.OR(prop.Name, () => (this as IChild).Parent))
                    return null;

                var value = prop.GetValue(this, null);

                IExDataErrorInfo valueAsExDataErrorInfo = value as IExDataErrorInfo;
                if (valueAsExDataErrorInfo != null)
                {
                    var skipIfError = prop.FindFirstAttribute<SkipDataErrorVerifyAttribute>(true);
                    if (skipIfError != null)
                        return null;
                    else if (valueAsExDataErrorInfo.NoError)
                        return null;
                    // Nested errors are summarized as fixed text; the nested object's own indexer
                    // holds the details.
                    return "Error";
                }
                bool @continue = true;
                string result = ValidateProperty(columnName, value, ref @continue);
                if (!String.IsNullOrWhiteSpace(result))
                    return result;
                else if (!@continue)
                {
                    return result;
                }
                var validationAttributes = Ex.GetCustomAttribute<BaseValidatorAttribute>(prop, false);
                foreach (var validationAttr in validationAttributes)
                {
                    var res = validationAttr.IsValid(value);
                    if (String.IsNullOrWhiteSpace(res))
                        continue;
                    return res;
                }

                return null;
            }
        }

        #endregion

        #region IPersistentState Members

        /// <summary>
        /// Converts each stored entry with Ex.ToSavedItem into a new dictionary under the same key;
        /// values kept outside the dictionary are not captured.
        /// </summary>
        object IPersistentState.SaveState()
        {
            var state = new Dictionary<string, SavedStateItem>();
            foreach (string key in propertiesValue.Keys)
            {
                var value = propertiesValue[key];
                state[key] = Ex.ToSavedItem(value);
            }
            return state;
        }

        /// <summary>
        /// Expects the dictionary produced by SaveState. Replaces all stored values, asks each
        /// restored value that implements IExNotifyPropertyChanged to raise all its changes, then
        /// raises changes for every property of this object.
        /// </summary>
        void IPersistentState.RestoreState(object values)
        {
            propertiesValue.Clear();
            var state = values.As<Dictionary<string, SavedStateItem>>();
            foreach (string key in state.Keys)
            {
                var savedItem = state[key];
                var value = Ex.FromSavedItem(savedItem);
                propertiesValue[key] = value;
                var notifyingValue = value as IExNotifyPropertyChanged;
                if (notifyingValue != null)
                    notifyingValue.RaiseAllPropertiesChanged();
            }
            this.As<IExNotifyPropertyChanged>().RaiseAllPropertiesChanged();
        }

        /// <summary>
        /// Stored in the dictionary like other properties; the constructor assigns a new Guid when
        /// none is present.
        /// </summary>
        [SkipDump, DataMember]
        public virtual Guid Id
        {
            get { return GetProperty<Guid>(() => Id); }
            set { SetProperty<Guid>(() => Id, value); }
        }


        /// <summary>
        /// The object that holds this one.
        /// </summary>
        [SkipDump]
        public object Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Raises a change by expression; the name goes through the same interceptor and parent
        /// forwarding as any other change.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            this.As<IExNotifyPropertyChanged>().RaisePropertyChanged(propertyExpression.N());
        }

        object IChild.Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        /// <summary>
        /// Reads every property through its getter, which can create EnsureNotNull instances, and
        /// sets each IChild value's Parent to this object, for example after deserialization left
        /// parents unset.
        /// </summary>
        void IParent.Reparent()
        {
            var currentType = GetType();
            foreach (var prop in currentType.GetCachedProperties(bindingFlags))
            {
                var value = prop.GetValue(this, null) as IChild;
                if (value == null)
                    continue;
                value.Parent = this;
            }
        }

        /// <summary>
        /// Whatever the child property was, only NoError is re-raised here, since a child's change
        /// can alter this object's validation result.
        /// </summary>
        void IExNotifyPropertyChanged.ChildPropertyChanged(object childInstance, string propertyValue)
        {
            this.As<IExNotifyPropertyChanged>().RaisePropertyChanged(Ex.N(() => NoError));
        }

        /// <summary>
        /// The setter adjusts suspendCount: true adds one, false removes one, and the count never
        /// goes below zero.
        /// </summary>
        bool IExNotifyPropertyChanged.SuspendRaisePropertyChanged
        {
            get
            {
                return false;
            }
            set
            {
                if (value)
                    suspendCount += 1;
                else
                    suspendCount -= 1;
                if (suspendCount < 0)
                    suspendCount = 0;

            }
        }

        /// <summary>
        /// Raises a change for each property found by reflection through RaisePropertyChanged;
        /// returns without doing anything when this object has no subscribers, so parents are not
        /// notified in that case either.
        /// </summary>
        void IExNotifyPropertyChanged.RaiseAllPropertiesChanged()
        {
            if (this.As<IExNotifyPropertyChanged>().SuspendRaisePropertyChanged)
                return;
            if (_propertyChangedHandler == null)
                return;
            var currentType = GetType();
            foreach (var prop in currentType.GetCachedProperties(bindingFlags))
            {
                this.As<IExNotifyPropertyChanged>().RaisePropertyChanged(prop.Name);
            }
        }
        /// <summary>
        /// Hook called with each property name just before it is forwarded and raised, including
        /// names forwarded up from children.
        /// </summary>
        protected virtual void PropertyChangedInterceptor(string propertyName)
        {


        }
        /// <summary>
        /// Forwards the same name to the parent when the parent implements
        /// IExNotifyPropertyChanged, so a change bubbles through every ancestor before this
        /// object's own subscribers hear it.
        /// </summary>
        void IExNotifyPropertyChanged.RaisePropertyChanged(string propertyName)
        {
            if (this.As<IExNotifyPropertyChanged>().SuspendRaisePropertyChanged)
                return;

            PropertyChangedInterceptor(propertyName);

            var parent = ((IChild)this);

            if (parent != null)
            {
                var par = parent.Parent as IExNotifyPropertyChanged;
                if (par != null)
                    par.RaisePropertyChanged(propertyName);
            }

            if (_propertyChangedHandler == null)
                return;
            _propertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Explicit accessors keep subscribers in the NonSerialized field that RaisePropertyChanged
        /// and RaiseAllPropertiesChanged check.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChangedHandler += value;
            }
            remove
            {
                _propertyChangedHandler -= value;
            }
        }
        #endregion
    }

}
