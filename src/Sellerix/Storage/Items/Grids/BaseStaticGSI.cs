/*
 * Exposes a grid whose keys are the consecutive integers FirstKey through LastKey, storing only
 * their count as a data field of type TCount. Subclasses supply the conversions between int,
 * TCount and TKey, which Count, ChangeCount and InnerKeys use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellerix.Storage.Items.Attributes;
using Sellerix.Storage.Interfaces.Items.Grids;

namespace Sellerix.Storage.Items.Grids
{
    public abstract class BaseStaticGSI<TKey, TGridRowStorageItem, TCount> : GridStorageItem<TKey, TGridRowStorageItem>, IStaticGSI where TKey : struct where TGridRowStorageItem : GridRowStorageItem where TCount : struct
    {
        [Data(Desc = "Inner keys count", Index = 0)]
        protected TCount InnerKeysCount { get => Get<TCount>(0); private set => SetObject(value, 0); }
        public virtual int FirstKey => 1;
        public int LastKey => FirstKey + Count - 1;

        public override int Count => Convert(InnerKeysCount);
        /// <summary>
        /// Adds a signed delta and clamps the result at zero: with Count 3, ChangeCount(-5) stores
        /// 0 and ChangeCount(2) stores 5.
        /// </summary>
        public void ChangeCount(int value) => InnerKeysCount = Convert(Math.Max(0, Count + value));
        protected abstract TKey ConvertKey(int i);
        protected override IEnumerable<TKey> InnerKeys
        {
            get
            {
                // With FirstKey 1 and Count 0, LastKey is 0, so nothing is yielded.
                for (var i = FirstKey; i <= LastKey; i++)
                    yield return ConvertKey(i);
            }
        }
        protected abstract TCount Convert(int i);
        protected abstract int Convert(TCount i);
    }
}
