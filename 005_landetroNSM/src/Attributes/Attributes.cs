/*
 * Declares the attributes that tag check settings and check types. CheckTypeAttribute is the only
 * one carrying data, a Type naming the check class that runs a settings wrapper; the rest are
 * empty markers whose presence alone matters.
 */
using System;

namespace landetro.NSM.Attributes
{
    public class CheckTypeAttribute : Attribute
    {
        public Type CheckType { get; private set; }

        public CheckTypeAttribute(Type checkType)
        {
            CheckType = checkType;
        }
    }

    public class NoDataMemberAttribute : Attribute
    {
        public NoDataMemberAttribute()
        {

        }
    }

    public class PowerShellAttribute : Attribute
    {
        public PowerShellAttribute()
        {

        }
    }

    public class NotUsedAttribute : Attribute
    {
        public NotUsedAttribute()
        {

        }
    }

    public class LinuxAttribute : Attribute
    {
        public LinuxAttribute()
        {
        }
    }

    public class NoComputersPropertiesAttribute : Attribute
    {
        public NoComputersPropertiesAttribute()
        {
        }
    }

    /// <summary>
    /// The only marker limited by AttributeUsage, to properties and once each; the others keep the
    /// defaults of any target with no repeats.
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class SkipDataErrorVerifyAttribute : System.Attribute
    {
        public SkipDataErrorVerifyAttribute()
        {
        }
    }

    public class WMIAttribute : Attribute
    {
        public WMIAttribute()
        {
        }
    }
}
