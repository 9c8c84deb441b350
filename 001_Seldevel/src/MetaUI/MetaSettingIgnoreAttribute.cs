using System;

namespace MetaUI
{
    /// <summary>
    /// Marks a property that holds runtime state rather than a setting.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MetaSettingIgnoreAttribute : Attribute
    {
    }
}
