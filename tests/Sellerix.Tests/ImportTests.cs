/*
 * Checks how records are filled from text fields. Product takes a number, a name and a title
 * written as code:text pieces, which become one text per language code, grouped under the title's
 * field index 2. A repeated code keeps its first text, a piece with no code gives nothing, and a
 * number that is not numeric throws FormatException. TestRecord shows a signed number and a bool
 * parsed from text.
 */
using System;
using System.Collections.Generic;
using Sellerix.Example;
using Sellerix.Storage.DataTypes;
using Sellerix.Storage.Items;
using Xunit;

namespace Sellerix.Tests {
    public class ImportTests {

        /// <summary>
        /// Imports with storage key 9 and version 1, then returns the localized texts keyed by
        /// field index.
        /// </summary>
        private static Dictionary<byte, Dictionary<string, string>> Import(Product record, string number, string title) {
            record.Init(new StorageKey(9), new[] { number, "Blue mug", title }, 1, null, new TestLogger());
            return record.GetIndexes<LocalizedDictionaryDataType, Dictionary<string, string>>();
        }

        [Fact]
        public void Texts_GiveBytesAndLocalizedTexts() {
            var record = new Product();
            var localized = Import(record, "42", "EN:Hello DE:Hallo");

            Assert.Equal(42, record.Number);
            Assert.Equal("Blue mug", record.Name);
            Assert.Equal(4 + 9, record.GetBytes().Length);
            Assert.Equal(2, Assert.Single(localized).Key);
            // A text runs up to the next code, so the space before "DE:" stays in "Hello ".
            Assert.Equal("Hello ", localized[2]["EN"]);
            Assert.Equal("Hallo", localized[2]["DE"]);
        }

        [Fact]
        public void RepeatedCode_KeepsTheFirstText() {
            var localized = Import(new Product(), "1", "EN:One EN:Two");

            Assert.Equal("One ", Assert.Single(localized[2]).Value);
            Assert.Equal(new Dictionary<string, string> { ["EN"] = "One ", ["DE"] = "Zwei" },
                         Import(new Product(), "1", "EN:One EN:TWo DE:Zwei")[2]);
            Assert.Empty(Import(new Product(), "1", "ONE")[2]);
        }

        [Fact]
        public void TextOfTheWrongForm_Throws() {
            Assert.Throws<FormatException>(() => Import(new Product(), "many", "EN:x"));
        }

        [Fact]
        public void BoolsAndText_AreParsed() {
            var record = new TestRecord();
            record.Init(new StorageKey(9), new[] { "-3", "Blue mug", "True" }, 1, null, new TestLogger());

            Assert.Equal(-3, record.Number);
            Assert.Equal("Blue mug", record.Name);
            Assert.True(record.Active);
        }
    }
}
