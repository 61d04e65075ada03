/*
 * Validation attributes on check settings. BaseClass's IDataErrorInfo indexer asks each validator of
 * a property for IsValid(value): null or blank text means the value is valid, any other text is the
 * error shown for it.
 */
using System;
using System.Globalization;

namespace landetro.NSM.Attributes
{
    [Serializable, AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public abstract class BaseValidatorAttribute : Attribute
    {
        public abstract string IsValid(object value);
    }

    public class NotNullOrWhiteSpaceAttribute : BaseValidatorAttribute
    {
        public override string IsValid(object value)
        {
            if (value == null || String.IsNullOrWhiteSpace(value.ToString()))
                return Ex.Translate("A value is required");
            return null;
        }
    }

    public class MinimIntValueAttribute : BaseValidatorAttribute
    {
        public int MinimValue { get; private set; }

        public MinimIntValueAttribute(int minimValue)
        {
            MinimValue = minimValue;
        }

        public override string IsValid(object value)
        {
            if (value == null || Convert.ToInt64(value, CultureInfo.InvariantCulture) < MinimValue)
                return Ex.Translate("The value must be at least {0}", MinimValue);
            return null;
        }
    }

    public class MaximIntValueAttribute : BaseValidatorAttribute
    {
        public int MaximValue { get; private set; }

        public MaximIntValueAttribute(int maximValue)
        {
            MaximValue = maximValue;
        }

        public override string IsValid(object value)
        {
            if (value == null || Convert.ToInt64(value, CultureInfo.InvariantCulture) > MaximValue)
                return Ex.Translate("The value must be at most {0}", MaximValue);
            return null;
        }
    }

    public class MinimDoubleValueAttribute : BaseValidatorAttribute
    {
        public double MinimValue { get; private set; }

        public MinimDoubleValueAttribute(double minimValue)
        {
            MinimValue = minimValue;
        }

        public override string IsValid(object value)
        {
            if (value == null || Convert.ToDouble(value, CultureInfo.InvariantCulture) < MinimValue)
                return Ex.Translate("The value must be at least {0}", MinimValue);
            return null;
        }
    }
}
