/*
 * Fixes a dynamic grid's inner key to a byte: it encodes as one byte, strings go through
 * byte.Parse, and longs are cast to byte.
 */
namespace Sellerix.Storage.Items.Grids {

    public abstract class ByteDynamicGSI<TR> : DynamicGSI<byte, TR> where TR : GridRowStorageItem {

        protected sealed override byte[] Parse(byte innerKey) => new[] { innerKey };
        protected sealed override byte Parse(string innerKey) => byte.Parse(innerKey);

        public sealed override byte Parse(long innerKey) => (byte) innerKey;
    }
}
