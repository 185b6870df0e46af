using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Elk.Core
{
    public static class EnumExtension
    {
        /// <summary>
        /// The member's [Description] text, or its name where it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }

        /// <summary>
        /// The member's [Display] description, read from its ResourceType where one is set;
        /// GetDescription() where it has none.
        /// </summary>
        public static string GetLocalizeDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DisplayAttribute>()?.GetDescription() ?? value.GetDescription();
        }
    }
}
