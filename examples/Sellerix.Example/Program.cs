/*
 * Runs the example: parses three texts into a Product, saves it with its localized titles, and
 * prints it through an English and a German instance that share one store. Then it saves a price
 * grid and prints its rows. It returns 2 for a wrong argument count, 1 when the import throws a
 * format or overflow error, and 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Sellerix.Storage.DataTypes;
using Sellerix.Storage.Interfaces.Items;
using Sellerix.Storage.Items;

namespace Sellerix.Example {
    public static class Program {

        public static int Main(string[] args) {
            // With no arguments the sample texts are used; any count other than three, such as
            // two, exits with 2.
            var texts = args.Length == 0 ? new[] { "42", "Blue mug", "EN:Mug DE:Becher" } : args;
            if (texts.Length != 3) {
                Console.Error.WriteLine("Usage: NUMBER NAME TITLE, for example 42 \"Blue mug\" \"EN:Mug DE:Becher\"");
                return 2;
            }

            var english = new MemoryStorageInstance("EN", NullLogger.Instance);
            // Shares english's dictionary, so it reads what english saved, but in language DE.
            var german = new MemoryStorageInstance("DE", NullLogger.Instance, english);
            var key = new StorageKey(1L);
            Product record;

            // Only format and overflow errors from parsing become exit code 1; other exceptions
            // propagate.
            try {
                record = Import(english, key, texts, NullLogger.Instance);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException) {
                Console.Error.WriteLine($"Cannot import {string.Join(" | ", texts)}: {e.Message}");
                return 1;
            }

            foreach (var instance in new[] { english, german })
                Console.WriteLine($"{instance.Language}: {instance.Get<Product>(key, 1)}");

            // Distinct language codes across all localized fields of the imported record.
            var languages = record.GetIndexes<LocalizedDictionaryDataType, Dictionary<string, string>>()
                .SelectMany(field => field.Value.Keys).Distinct().ToArray();
            // 2 is the Data Index of Titles.
            foreach (var text in german.Get<Product>(key, 1).GetLocalized(languages, 2))
                Console.WriteLine($"Title {text.Key}: {text.Value}");

            // Each row costs 500 - quantity * 20, so quantity 1 gives 480 and quantity 10 gives
            // 300.
            var grid = SavePrices(english, new StorageKey(2L), new short[] { 1, 10 }, NullLogger.Instance);
            foreach (var row in german.Get<PriceGrid>(grid.SK, 1).Values)
                Console.WriteLine($"Price row {row.Key}: {row.Value}");

            return 0;
        }

        /// <summary>
        /// Saves one row per quantity, sets the grid's keys and saves the grid.
        /// </summary>
        public static PriceGrid SavePrices(MemoryStorageInstance instance, IStorageKey key, short[] quantities, ILogger log) {
            var grid = new PriceGrid();
            grid.Init(key, 1, instance, log);

            foreach (var quantity in quantities)
                SaveRow(instance, grid.GetInnerStorageKey(quantity), 500 - quantity * 20, log);

            // Keys must be set before Save, because Save stores the grid's bytes as they are at
            // that moment.
            grid.TrySetKeys(quantities.Select(quantity => grid.GetInnerStorageKey(quantity)));
            instance.Save(grid);
            return grid;
        }

        public static void SaveRow(MemoryStorageInstance instance, IStorageKey rowKey, int price, ILogger log) {
            var row = new PriceRow();
            // Values go in Data Index order: Price at 0, Currency at 1.
            row.Init(rowKey, new object[] { price, "EUR" }, 1, instance, log);
            instance.Save(row);
        }

        /// <summary>
        /// Parses the record from its texts, stores each localized text as a LocalizedSI under
        /// its language and field, then stores the record.
        /// </summary>
        public static Product Import(MemoryStorageInstance instance, IStorageKey key, string[] texts, ILogger log) {
            var record = new Product();
            record.Init(key, texts, 1, instance, log);

            foreach (var field in record.GetIndexes<LocalizedDictionaryDataType, Dictionary<string, string>>())
                foreach (var text in field.Value) {
                    var localized = new LocalizedSI();
                    // Each text gets its own key, built from the record key, its language and its
                    // field.
                    localized.Init(LocalizedSK.Create(record.SK, text.Key, field.Key), new object[] { text.Value }, 1, instance, log);
                    instance.Save(localized);
                }

            instance.Save(record);
            return record;
        }
    }
}
