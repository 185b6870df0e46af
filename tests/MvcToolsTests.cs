/*
 * Tests that enum members become select-list items whose value is the member name and whose text
 * comes from the member's attributes: its Description text, a Display description looked up on
 * ColourTexts, or its bare name.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Microsoft.AspNetCore.Mvc.Rendering;
using Xunit;

namespace Elk.AspNetCore.Mvc.Tests
{
    public static class ColourTexts
    {
        /// <summary>
        /// Display looks up the public static property named by its Description on ResourceType, so
        /// this value becomes Red's localized text.
        /// </summary>
        public static string Red => "Rouge";
    }

    public enum Colour
    {
        [Description("Red colour")]
        [Display(Description = nameof(ColourTexts.Red), ResourceType = typeof(ColourTexts))]
        Red,

        [Description("Green colour")]
        Green,

        Blue,
    }

    public class MvcToolsTests
    {
        private static string[] Texts(SelectList list)
        {
            return list.Select(item => item.Value + ":" + item.Text).ToArray();
        }

        [Fact]
        public void ListsEachMemberWithItsDescription()
        {
            Assert.Equal(new[] { "Red:Red colour", "Green:Green colour", "Blue:Blue" },
                Texts(MvcTools.GetListWithDescription<Colour>()));
        }

        [Fact]
        public void ListsEachMemberWithItsLocalizedDescription()
        {
            // Green has no Display attribute and falls back to its Description; Blue has neither,
            // so it shows its name.
            Assert.Equal(new[] { "Red:Rouge", "Green:Green colour", "Blue:Blue" },
                Texts(MvcTools.GetListWithLocalizeDescription<Colour>()));
        }
    }
}
