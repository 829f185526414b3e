/*
 * Checks that a Product imported into an English instance reads its title in each instance's
 * language. A French instance built with the English one as its third argument reads the same
 * record but finds no French title, while lists of codes still reach the stored texts.
 */
using System.Collections.Generic;
using Sellerix.Example;
using Sellerix.Storage.Items;
using Xunit;

namespace Sellerix.Tests {
    public class LocalizedTextTests {

        [Fact]
        public void Texts_AreReadInTheInstanceLanguage() {
            var english = new MemoryStorageInstance("EN", new TestLogger());
            var french = new MemoryStorageInstance("FR", new TestLogger(), english);
            var key = new StorageKey(3L);
            Program.Import(english, key, new[] { "42", "Blue mug", "EN:Mug DE:Becher" }, new TestLogger());

            var record = english.Get<Product>(key, 1);
            var inFrench = french.Get<Product>(key, 1);

            Assert.Equal("Mug ", record.Title);
            Assert.Equal("Mug ", record.GetLocalized(2));
            // No FR text exists, so the title is empty and does not fall back to English.
            Assert.Equal("", inFrench.Title);
            Assert.Equal("", record.GetLocalized(1));
            Assert.Equal(new Dictionary<string, string> { ["DE"] = "Becher", ["EN"] = "Mug " },
                         inFrench.GetLocalized(new[] { "DE", "EN" }, 2));
            Assert.Equal("", record.GetLocalized(new[] { "FR" }, 2)["FR"]);
            Assert.Equal("\"Number\" = 42; \"Name\" = Blue mug; \"Title\" = Mug ; ", record.ToString());
        }
    }
}
