/*
 * Holds a storage key both as a long and as a byte sequence, each computed lazily from the other
 * through BitConverter. Child keys are built by appending bytes to an outer key's bytes, and
 * equality and hashing use only the numeric Key together with the exact runtime type.
 * StorageKey<T> carries a typed inner key beside the bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sellerix.Storage.Interfaces.Items;

namespace Sellerix.Storage.Items {
    public class StorageKey : IStorageKey {

        private long? _key;

        /// <summary>
        /// When built from bytes, the number is packed from them on first read.
        /// </summary>
        public long Key { get => _key ?? (_key = BytesToKey(Bytes)).Value; private set => this._key = value; }

        private byte[] _bytes;

        /// <summary>
        /// When built from a number, the bytes are trimmed from it on first read.
        /// </summary>
        private byte[] Bytes { get => _bytes ?? (_bytes = KeyToBytes(Key)); set => _bytes = value; }

        public virtual object GetInnerKey => null;

        public StorageKey(long key) => this.Key = key;

        public StorageKey(params byte[] bytes) => Bytes = bytes;

        /// <summary>
        /// The outer key byte comes first, then the given bytes in order.
        /// </summary>
        public StorageKey(byte outerKey, params byte[] bytes) {
            Bytes = new byte[1 + bytes.Length];

            Bytes[0] = outerKey;
            for (var i = 1; i < Bytes.Length; i++)
                Bytes[i] = bytes[i - 1];
        }

        /// <summary>
        /// The outer key must be a StorageKey, or the cast throws InvalidCastException; its bytes
        /// come first, then the new ones.
        /// </summary>
        public StorageKey(IStorageKey key, params byte[] bytes) {
            var outerBytes = ((StorageKey) key).Bytes;
            var len = outerBytes.Length;

            Bytes = new byte[len + bytes.Length];

            for (var i = 0; i < len; i++)
                Bytes[i] = outerBytes[i];

            for (var i = 0; i < bytes.Length; i++)
                Bytes[len + i] = bytes[i];
        }

        /// <summary>
        /// Fewer than eight bytes are zero-padded at the end, so [5, 1] and [5, 1, 0] give the same
        /// Key; more than eight throws.
        /// </summary>
        private static long BytesToKey(byte[] bytes) {
            if(bytes.Length > 8)
                throw new Exception($"Length more 8 it is {bytes.Length}");

            byte[] toLongBytes;
            if (bytes.Length < 8) {
                toLongBytes = new byte[8];
                for (var i = 0; i < 8; i++)
                    toLongBytes[i] = i < bytes.Length ? bytes[i] : (byte) 0;
            }
            else toLongBytes = bytes;

            return BitConverter.ToInt64(toLongBytes, 0);
        }

        /// <summary>
        /// Drops zero bytes from the end of BitConverter's array. On a little-endian machine 261
        /// gives [5, 1, 0, 0, 0, 0, 0, 0], trimmed to [5, 1], which BytesToKey pads back to 261; 0
        /// gives an empty array.
        /// </summary>
        public static byte[] KeyToBytes(long key) {
            var bytes = BitConverter.GetBytes(key);
            var trimmed = new List<byte>();
            var met = false;
            for (var i = bytes.Length - 1; i >= 0; i--) {
                if (met || bytes[i] != 0) {
                    met = true;
                    trimmed.Add(bytes[i]);
                }
            }

            trimmed.Reverse();

            return trimmed.ToArray();
        }

        protected bool Equals(StorageKey other) 
            => Key == other.Key;

        public override int GetHashCode()
            => Key.GetHashCode();

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Types must match exactly, so a LocalizedSK never equals a plain StorageKey with the
            // same number.
            if (obj.GetType() != GetType())
                return false;

            return Equals((StorageKey) obj);
        }

        public override string ToString() => Key.ToString();

        public virtual string ToViewString() => this.ToString();

        /// <summary>
        /// Gives both forms, e.g. "Key = 261, bytes=[5, 1]".
        /// </summary>
        public string ToStringFull() {
            if (this.Bytes.Length == 0)
                return $"Key = {this.Key}, bytes=[]";

            var sb = new StringBuilder($"{this.Bytes[0]}");
            for (var i = 1; i < this.Bytes.Length; i++)
                sb.AppendFormat(", {0}", this.Bytes[i]);

            return $"Key = {this.Key}, bytes=[{sb}]";
        }
    }

    public abstract class StorageKey<T> : StorageKey, IStorageKey<T> where T : struct {
        /// <summary>
        /// Throws when the inner key's text parses as the byte 0, as an integer 0 does; a value
        /// whose text is not a number passes.
        /// </summary>
        public sealed override object GetInnerKey {
            get {
                if (byte.TryParse(InnerKey.ToString(), out var res) && res == 0)
                    throw new ArgumentException("Inner key can't be equal 0.");

                return InnerKey;
            }
        }

        /// <summary>
        /// Set only by the constructors taking an innerKey; the others leave default(T). It is kept
        /// apart from the bytes, so it takes no part in equality.
        /// </summary>
        public T InnerKey { get; }

        protected StorageKey(long key) : base(key) { }
        protected StorageKey(params byte[] bytes) : base(bytes) { }
        protected StorageKey(T innerKey, params byte[] bytes) : base(bytes) => InnerKey = innerKey;
        protected StorageKey(IStorageKey key, params byte[] bytes) : base(key, bytes) { }
        protected StorageKey(byte outerKey, params byte[] bytes) : base(outerKey, bytes) { }

        protected StorageKey(byte outerKey, T innerKey, params byte[] bytes)
            : base(outerKey, bytes) => InnerKey = innerKey;
    }
}
