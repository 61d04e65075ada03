/*
 * Declares two empty marker attributes that may be applied only to properties.
 */
using System;

namespace landetro.NSM.Attributes
{
    [Serializable,AttributeUsage(AttributeTargets.Property)]
    public class SkipSimpleSerializeAttribute : Attribute { }

    [Serializable, AttributeUsage(AttributeTargets.Property)]
    public class EnsureNotNullAttribute : Attribute { }
}
