/*
 * Builds MVC dropdown data from an enum, pairing each value with text from an Elk.Core extension,
 * either GetDescription or GetLocalizeDescription.
 */
using Elk.Core;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Linq;

namespace Elk.AspNetCore.Mvc
{
    public class MvcTools
    {
        public static SelectList GetListWithDescription<T>()
                   where T : Enum
        {
            Type enumType = typeof(T);

            // False only when T is System.Enum itself, which the constraint allows, so null is
            // returned.
            if (enumType.IsEnum)
            {
                var list = Enum.GetValues(enumType).Cast<Enum>().Select(e => new { Id = e, Name = e.GetDescription() });
                // Preselects the first value from Enum.GetValues; an enum with no members makes
                // First throw InvalidOperationException.
                return new SelectList(list, "Id", "Name", list.First().Id);

            }
            return null;
        }
        public static SelectList GetListWithLocalizeDescription<T>()
                   where T : Enum
        {
            Type enumType = typeof(T);

            if (enumType.IsEnum)
            {
                var list = Enum.GetValues(enumType).Cast<Enum>().Select(e => new { Id = e, Name = e.GetLocalizeDescription() });
                return new SelectList(list, "Id", "Name", list.First().Id);

            }
            return null;
        }
    }
}
