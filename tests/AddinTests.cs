using System.Linq;
using Outlook4Gmail.Connect;
using Shared.Constants;
using Xunit;

namespace Outlook4Gmail.Tests
{
    public class AddinTests
    {
        [Fact]
        public void ConnectingAddsTheSyncButtonAndTheOptionsPage()
        {
            TestHost.ResetSettings();

            var button = Assert.Single(TestHost.App.Explorer.Standard.Buttons);
            Assert.Equal("sync", button.Caption);
            var page = Assert.Single(TestHost.App.RaiseOptionsPagesAdd().Pages);
            Assert.IsType<AddinPropertyPage>(page.Value);
        }

        [Fact]
        public void ComboTextsStandInValueOrderAndLeaveSingleContactOut()
        {
            Assert.Equal(new[] { 0, 1, 2 }, EnumUtlity.GetAllTexts<EnumContactsSourceTypes>().Keys.ToArray());
            Assert.Equal(new[] { 0, 1, 2 }, EnumUtlity.GetAllTexts<EnumConflictTypes>().Keys.ToArray());
        }
    }
}
