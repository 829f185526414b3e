/*
 * Keeps a dynamic grid's inner keys as field 0 of the item, an array of T, so they are encoded
 * with the rest of its bytes. Count and InnerKeys both read that same array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellerix.Storage.Interfaces.Items;
using Sellerix.Storage.Interfaces.Items.Grids;
using Sellerix.Storage.Items.Attributes;

namespace Sellerix.Storage.Items.Grids {
    public abstract class DynamicGSI<T, TR> : BaseDynamicGSI<T, TR> where T : struct where TR : GridRowStorageItem {

        [Data(Desc = "Dynamic inner keys", Index = 0)]
        protected T[] DynamicInnerKeys {
            // A stored null reads as an empty array, so Count is 0 rather than throwing.
            get => Get<T[]>(0) ?? Array.Empty<T>();
            private set => SetObject(value, 0);
        }

        /// <summary>
        /// Each given key must be an IStorageKey&lt;T&gt; or the cast throws; the array is replaced
        /// only when field 0's data type reports a change, and false means nothing was stored.
        /// </summary>
        public override bool TrySetKeys(IEnumerable<IStorageKey> storageKeys) {
            var keys = storageKeys.Select(o => ((IStorageKey<T>) o).InnerKey).ToArray();

            if (!BaseDataTypes[0].IsObjectsChanged(DynamicInnerKeys, keys))
                return false;

            this.DynamicInnerKeys = keys;
            return true;
        }

        public sealed override int Count => DynamicInnerKeys.Length;
        protected sealed override IEnumerable<T> InnerKeys => DynamicInnerKeys;
    }
}
