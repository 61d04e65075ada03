/*
 * Declares the text attributes that tag check settings, check kinds and enum members: FD gives the
 * text shown for an enum member, CT the kind's title, CD its description, TPC the title of its
 * property page and CH its help text. Each is a DescriptionAttribute, so Ex.FindDescription reads
 * any of them the same way. CheckCategory lists the categories a kind is shown under, Order tells
 * whether an enum's members keep their declared order, and SkipDump keeps a property out of
 * Ex.DumpProperties.
 */
using System;
using System.ComponentModel;

namespace landetro.NSM.Attributes
{
    [Serializable, AttributeUsage(AttributeTargets.Field)]
    public class FDAttribute : DescriptionAttribute
    {
        public FDAttribute(string description) : base(description)
        {
        }
    }

    [Serializable, AttributeUsage(AttributeTargets.Class)]
    public class CTAttribute : DescriptionAttribute
    {
        public CTAttribute(string description) : base(description)
        {
        }
    }

    [Serializable, AttributeUsage(AttributeTargets.Class)]
    public class CDAttribute : DescriptionAttribute
    {
        public CDAttribute(string description) : base(description)
        {
        }
    }

    [Serializable, AttributeUsage(AttributeTargets.Class)]
    public class TPCAttribute : DescriptionAttribute
    {
        public TPCAttribute(string description) : base(description)
        {
        }
    }

    [Serializable, AttributeUsage(AttributeTargets.Class)]
    public class CHAttribute : DescriptionAttribute
    {
        public CHAttribute()
        {
        }

        public CHAttribute(string description) : base(description)
        {
        }
    }

    [Serializable, AttributeUsage(AttributeTargets.Class)]
    public class CheckCategoryAttribute : Attribute
    {
        public CheckCategories[] Categories { get; private set; }

        public CheckCategoryAttribute(params CheckCategories[] categories)
        {
            Categories = categories;
        }
    }

    [Serializable, AttributeUsage(AttributeTargets.Enum)]
    public class OrderAttribute : Attribute
    {
        public bool Ordered { get; private set; }

        public OrderAttribute(bool ordered)
        {
            Ordered = ordered;
        }
    }

    [Serializable, AttributeUsage(AttributeTargets.Property)]
    public class SkipDumpAttribute : Attribute
    {
    }
}
