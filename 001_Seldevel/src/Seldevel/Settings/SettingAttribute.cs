using System;
using System.Globalization;
using System.Reflection;
using Seldevel.Common;

namespace Seldevel.Settings
{
    /// <summary>
    /// Marks a property as a stored setting; a missing stored value takes DefaultValue.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SettingAttribute : Attribute
    {
        public SettingAttribute()
        {
        }

        public SettingAttribute(object defaultValue, ProductOS os, bool flag)
        {
            DefaultValue = defaultValue;
        }

        public object DefaultValue { get; }

        /// <summary>
        /// Sets each [Setting] property of target that has a default, converted to the property type.
        /// </summary>
        public static void ApplyDefaults(object target)
        {
            foreach (PropertyInfo property in target.GetType().GetProperties())
            {
                object defaultValue = property.GetCustomAttribute<SettingAttribute>()?.DefaultValue;
                if (defaultValue != null)
                {
                    property.SetValue(target, Convert.ChangeType(defaultValue, property.PropertyType, CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
