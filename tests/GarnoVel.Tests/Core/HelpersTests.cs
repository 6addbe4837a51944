using System.Collections.Specialized;
using Core;
using Core.Helpers;
using Core.Views;
using Xamarin.Forms;
using Xunit;

namespace GarnoVel.Tests.Core
{
    public class HelpersTests
    {
        [Fact]
        public void PhoneNumberFormatsTenDigitsAndLeavesOthers()
        {
            // Non-digits are dropped first; ten digits then format as (555) 123-4567.
            Assert.Equal("(555) 123-4567", PhoneNumberConverter.PhoneNumber("555.123.4567"));
            Assert.Equal("(555)123-4567", PhoneNumberConverter.PhoneNumberWithOutSpace("5551234567"));
            // Input that is not ten digits comes back unchanged.
            Assert.Equal("12345", PhoneNumberConverter.PhoneNumber("12345"));
        }

        [Fact]
        public void PasswordNeedsEveryCharacterClassAndEightCharacters()
        {
            // A valid password needs upper case, lower case, a digit, a special character and at
            // least 8 characters. Each false case breaks one rule: 7 characters, no upper case, no
            // special character.
            Assert.True(RegexHelper.IsValidPassword("Abcdef1!"));
            Assert.False(RegexHelper.IsValidPassword("Abcde1!"));
            Assert.False(RegexHelper.IsValidPassword("abcdef1!"));
            Assert.False(RegexHelper.IsValidPassword("Abcdefg1"));
        }

        [Fact]
        public void MaskedEntryPlacesDigitsInTheMask()
        {
            var entry = new Entry();
            entry.Behaviors.Add(new MaskedBehavior { Mask = "(XXX) XXX-XXXX" });

            // Digits fill the X slots in order, with the mask's literal characters put in between.
            // The text stops after the last digit.
            entry.Text = "5551234";
            Assert.Equal("(555) 123-4", entry.Text);
            // Digits beyond the mask's ten X slots are cut off.
            entry.Text = "(555) 123-4567890";
            Assert.Equal("(555) 123-4567", entry.Text);
        }

        [Fact]
        public void GridRowVisibilityGivesParameterHeightOrZero()
        {
            var converter = new GridRowVisibilityConverter();
            // The parameter is a string that gets parsed into the row height.
            Assert.Equal(new GridLength(30), converter.Convert(true, null, "30", null));
            Assert.Equal(new GridLength(0), converter.Convert(false, null, "30", null));
        }

        [Fact]
        public void ResetReplacesItemsWithOneResetNotification()
        {
            var items = new ObservableCollectionFast<int>(new[] { 1, 2 });
            var actions = new System.Collections.Generic.List<NotifyCollectionChangedAction>();
            items.CollectionChanged += (s, e) => actions.Add(e.Action);

            // Replacing the items raises a single Reset instead of one event per removed or added
            // item.
            items.Reset(new[] { 3, 4, 5 });

            Assert.Equal(new[] { 3, 4, 5 }, items);
            Assert.Equal(new[] { NotifyCollectionChangedAction.Reset }, actions);
        }

        [Fact]
        public void TranslateFallsBackToTheKey()
        {
            // A key with no translation comes back as the key itself.
            Assert.Equal("cannotCall-unknown", CoreViewModel.L("cannotCall-unknown"));
        }
    }
}
