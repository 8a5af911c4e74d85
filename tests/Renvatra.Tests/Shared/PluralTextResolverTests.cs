using System.Collections.Generic;
using Evtero.Scene.V3;
using SM.Localization.API.PluralText;
using Xunit;

namespace Renvatra.Tests.Shared
{
    public class PluralTextResolverTests
    {
        // art with "plural_day_<form>" nodes; the text of a node is looked up by its id
        private static IPluralTextResolver DaysFromArt(string language, Dictionary<string, string> texts)
        {
            var art = new ContainerNode(null);
            foreach (var id in texts.Keys)
                art.AddChild(new ContainerNode(null) { Id = id });
            return new PluralTextResolver(node => texts[node.Id.ToString()], language).InitFromArt(art, "plural_day_{0}");
        }

        [Fact]
        public void Russian_days_take_one_few_and_many_by_the_last_digits()
        {
            var resolver = DaysFromArt("ru", new Dictionary<string, string>
            {
                ["plural_day_one"] = "{0} день", ["plural_day_few"] = "{0} дня",
                ["plural_day_many"] = "{0} дней", ["plural_day_other"] = "{0} дня"
            });

            Assert.Equal("{0} день", resolver.Resolve(21));
            Assert.Equal("{0} дня", resolver.Resolve(3));
            Assert.Equal("{0} дней", resolver.Resolve(12));
            Assert.Equal("{0} дней", resolver.Resolve(0));
        }

        [Fact]
        public void A_form_the_art_lacks_falls_back_to_other()
        {
            var resolver = DaysFromArt("ar", new Dictionary<string, string>
            {
                ["plural_day_one"] = "day", ["plural_day_other"] = "days"
            });

            Assert.Equal("day", resolver.Resolve(1));
            Assert.Equal("days", resolver.Resolve(2)); // "two" in Arabic, not in the art
        }
    }
}
