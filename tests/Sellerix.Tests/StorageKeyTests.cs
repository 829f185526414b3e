/*
 * Checks the forms of a storage key and its derived keys. These are a long, its bytes, an outer
 * byte plus bytes, and an owner key plus a byte. They also include localized keys built from a
 * language code and an index, and grid and grid row keys.
 */
using System;
using Sellerix.Storage.Items;
using Sellerix.Storage.Items.Grids;
using Xunit;

namespace Sellerix.Tests {
    public class StorageKeyTests {

        [Fact]
        public void KeyForms_GiveTheSameKey() {
            // 258 = 2 + 1 * 256, so the bytes run low byte first: [2, 1].
            var fromLong = new StorageKey(258);
            var fromBytes = new StorageKey(new byte[] { 2, 1 });
            var fromOuterByte = new StorageKey((byte)2, new byte[] { 1 });
            var fromOwner = new StorageKey(new StorageKey(2), 1);

            Assert.Equal("Key = 258, bytes=[2, 1]", fromLong.ToStringFull());
            Assert.Equal(258, fromBytes.Key);
            Assert.Equal(fromLong, fromOuterByte);
            Assert.Equal(fromLong, fromOwner);
            Assert.Equal(fromLong.GetHashCode(), fromBytes.GetHashCode());
            Assert.Equal("258", fromBytes.ToString());
        }

        [Fact]
        public void KeyZero_HasNoBytes() {
            // Zero has no bytes at all, not a single zero byte.
            Assert.Empty(StorageKey.KeyToBytes(0));
            Assert.Equal("Key = 0, bytes=[]", new StorageKey(0L).ToStringFull());
        }

        [Fact]
        public void Equality_NeedsTheSameKeyType() {
            // Both hold the number 5, but the key types differ, so they are not equal.
            Assert.NotEqual<StorageKey>(new StorageKey(5), new LocalizedSK(5));
            Assert.NotEqual(new StorageKey(5), new StorageKey(6));
        }

        [Fact]
        public void LocalizedSK_HoldsOwnerCodeAndIndex() {
            var key = LocalizedSK.Create(new StorageKey(5), "EN", 2);

            // 0x45 and 0x4E are the letters E and N, so the bytes are owner 5, the code, then
            // index 2.
            Assert.Equal(new LocalizedSK(new StorageKey(5), 0x45, 0x4E, 2), key);
            Assert.Equal("Key = " + key.Key + ", bytes=[5, 69, 78, 2]", key.ToStringFull());
            Assert.Throws<ArgumentNullException>(() => LocalizedSK.Create(new StorageKey(5), "", 2));
        }

        [Fact]
        public void GridKeys_ShowAndCheckTheInnerKey() {
            var rowKey = new GridRowStorageKey<short>(1, 7, 3, 7, 0);

            Assert.Equal(3, new GridStorageKey(3, 1).Key);
            Assert.Equal("7", rowKey.ToViewString());
            Assert.Equal((short)7, rowKey.GetInnerKey);
            // The row key equals a plain key over grid key 3 followed by the inner byte 7.
            Assert.Equal(new StorageKey(new byte[] { 3, 7 }).Key, rowKey.Key);
            // With the sevens set to zero, reading the inner key throws ArgumentException.
            Assert.Throws<ArgumentException>(() => new GridRowStorageKey<short>(1, 0, 3, 0, 0).GetInnerKey);
        }
    }
}
