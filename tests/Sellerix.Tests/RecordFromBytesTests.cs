/*
 * Checks reading a TestRecord from bytes produced by another TestRecord. Typed fields, the
 * version, the descriptions and ToString come back. Empty bytes are refused with a logged error,
 * an index past the fields throws, and reading a field as another type logs a warning.
 */
using System;
using Microsoft.Extensions.Logging;
using Sellerix.Storage.Items;
using Xunit;

namespace Sellerix.Tests {
    public class RecordFromBytesTests {

        /// <summary>
        /// Builds the bytes through Init with objects and then GetBytes, so the tests need not know
        /// the layout.
        /// </summary>
        private static byte[] Bytes(int number, string name, bool active) {
            var source = new TestRecord();
            source.Init(new StorageKey(1), new object[] { number, name, active }, 1, null, new TestLogger());
            return source.GetBytes();
        }

        [Fact]
        public void StoredBytes_ReadAsTypedFields() {
            var record = new TestRecord();

            Assert.True(record.Init(new StorageKey(9), Bytes(42, "Mug", true), 3, null, new TestLogger()));
            Assert.Equal(42, record.Number);
            Assert.Equal("Mug", record.Name);
            Assert.True(record.Active);
            Assert.Equal(3, record.Version);
            // Name has no Desc in its Data attribute, yet its description still reads "Name", as
            // ToString also shows.
            Assert.Equal(new[] { "Number", "Name", "Active" }, record.Descriptions);
            Assert.Equal("\"Number\" = 42; \"Name\" = Mug; \"Active\" = True; ", record.ToString());
        }

        [Fact]
        public void EmptyBytes_AreRefusedWhenFieldsHaveASize() {
            var log = new TestLogger();

            Assert.False(new TestRecord().Init(new StorageKey(9), Array.Empty<byte>(), 1, null, log));
            Assert.Contains(LogLevel.Error, log.Levels);
        }

        [Fact]
        public void ReadPastTheFields_Throws() {
            var record = new TestRecord();
            record.Init(new StorageKey(9), Bytes(1, "a", false), 1, null, new TestLogger());

            // Index 3 is one past the three fields.
            Assert.Throws<IndexOutOfRangeException>(() => record.ReadObject(3));
        }

        [Fact]
        public void ReadAsAnotherType_LogsAWarning() {
            var log = new TestLogger();
            var record = new TestRecord();
            record.Init(new StorageKey(9), Bytes(5, "a", false), 1, null, log);

            Assert.Equal(5, record.Read(0));
            Assert.Contains(LogLevel.Warning, log.Levels);
        }
    }
}
