using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using Garvovex.Burn.Localization;
using Garvovex.Burn.Localization.Sense;
using Xunit;

namespace Garvovex.Burn.Localization.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void CommonStrings_LookupFindsEmbeddedResource()
        {
            Assert.NotNull(CommonStrings.BACK_BUTTON);
            // The installer builds its own manager from the base name (BootstrapperApp.BaseResource).
            var manager = new ResourceManager("Garvovex.Burn.Localization.CommonStrings", typeof(CommonStrings).Assembly);
            Assert.NotNull(manager.GetString("CANCEL_BUTTON"));
            // An unknown key gives null rather than an exception.
            Assert.Null(manager.GetString("NO_SUCH_KEY"));
        }

        [Theory]
        [InlineData(typeof(CommonStrings))]
        [InlineData(typeof(SenseStrings))]
        public void EveryStringKeyOfTheDesignerIsInTheResource(Type strings)
        {
            // A designer property that returns null means its key is not in the .resx. The type
            // filter drops ResourceManager and Culture.
            var missing = strings.GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Where(p => p.PropertyType == typeof(string) && p.GetValue(null) == null)
                .Select(p => p.Name);

            Assert.Empty(missing);
        }
    }
}
