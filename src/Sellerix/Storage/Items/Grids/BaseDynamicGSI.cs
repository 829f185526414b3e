/*
 * Grid storage item whose set of inner keys can be replaced at run time; TrySetKeys reports
 * whether anything changed.
 */
using System.Collections.Generic;
using Sellerix.Storage.Interfaces.Items;
using Sellerix.Storage.Interfaces.Items.Grids;

namespace Sellerix.Storage.Items.Grids {
    public abstract class BaseDynamicGSI<T, TR> : GridStorageItem<T, TR>, IDynamicGSI where T : struct where TR : GridRowStorageItem {

        public abstract bool TrySetKeys(IEnumerable<IStorageKey> storageKeys);
    }
}
