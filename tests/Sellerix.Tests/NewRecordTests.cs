/*
 * Checks a TestRecord made without stored data. Its fields start at type defaults, can be set, and
 * survive a round trip through GetBytes. Given objects are kept and compared, and bad writes are
 * logged and dropped. A field of a type with no support raises NotSupportedException.
 */
using System;
using Microsoft.Extensions.Logging;
using Sellerix.ByteParser;
using Sellerix.Storage.Items;
using Xunit;

namespace Sellerix.Tests {
    public class NewRecordTests {

        [Fact]
        public void NewRecord_ChangedAndLoadedBack() {
            var record = new TestRecord();
            Assert.True(record.Init(new StorageKey(9), 1, null, new TestLogger()));
            Assert.Equal(0, record.Number);
            Assert.Equal("", record.Name);
            Assert.False(record.Active);

            record.Number = 7;
            record.Name = "Cup";
            var loaded = new TestRecord();
            // A fresh record built from the first one's bytes must show the changed values.
            loaded.Init(new StorageKey(9), record.GetBytes(), 1, null, new TestLogger());

            Assert.Equal(7, loaded.Number);
            Assert.Equal("Cup", loaded.Name);
        }

        [Fact]
        public void GivenObjects_AreKeptAndCompared() {
            var record = new TestRecord();
            record.Init(new StorageKey(9), new object[] { 3, "Pen", true }, 1, null, new TestLogger());

            Assert.True(record.Active);
            Assert.False(record.IsObjectsChanged(new object[] { 3, "Pen", true }));
            Assert.True(record.IsObjectsChanged(new object[] { 3, "Pan", true }));
        }

        [Fact]
        public void SetObject_OfAWrongTypeOrIndex_IsDropped() {
            var log = new TestLogger();
            var record = new TestRecord();
            record.Init(new StorageKey(9), 1, null, log);

            // A string for the int field, and any value at index 5 (past the three fields), each
            // log one error and leave the record as it was.
            record.Write("seven", 0);
            record.Write(1, 5);

            Assert.Equal(0, record.Number);
            Assert.Equal(2, log.Levels.FindAll(l => l == LogLevel.Error).Count);
        }
   
        [Fact]
        public void FieldOfAnUnservedType_IsNotSupported() {
            // GetValue is called on a Type, and its message names the type it cannot serve.
            var error = Assert.Throws<NotSupportedException>(() => typeof(decimal).GetValue());

            Assert.Contains("System.Decimal", error.Message);
        }
    }
}
