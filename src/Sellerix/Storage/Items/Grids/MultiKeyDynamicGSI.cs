/*
 * Grid whose keys are a stored list of any struct type T. T's data type is resolved in the
 * constructor and used to convert keys to and from bytes and strings.
 */
using Sellerix.ByteParser.DataTypes;
using Sellerix.Storage.Interfaces.Items;
using Sellerix.Storage.Items.Attributes;
using Sellerix.Types;
using System.Collections.Generic;
using System.Linq;
using Sellerix.ByteParser;

namespace Sellerix.Storage.Items.Grids
{
   public abstract class MultiKeyDynamicGSI<T, TR> : BaseDynamicGSI<T, TR> where T : struct where TR : GridRowStorageItem
   {
      protected readonly BaseDataType<T> BaseDataType;

      [Data(Desc = "Dynamic inner keys", Index = 0)]
      protected List<T> DynamicInnerKeys { get => Get<List<T>>(0) ?? new(); private set => SetObject(value, 0); }

      /// <summary>
      /// Extracts the inner keys from the given row keys and writes them only when the first data
      /// type reports a change; the return value says whether it wrote. Each key must be an
      /// IStorageKey&lt;T&gt;, or the cast throws.
      /// </summary>
      public override bool TrySetKeys(IEnumerable<IStorageKey> storageKeys)
      {
         var newKeys = storageKeys.Select(o => ((IStorageKey<T>)o).InnerKey).ToList();
         
         if (!BaseDataTypes[0].IsObjectsChanged(DynamicInnerKeys, newKeys)) return false;
         DynamicInnerKeys = newKeys;
         return true;
      }

      public override int Count => DynamicInnerKeys.Count;

      protected override IEnumerable<T> InnerKeys => DynamicInnerKeys;

      protected MultiKeyDynamicGSI() => BaseDataType = BaseLibrary.GetValue<T>();

      protected override byte[] Parse(T innerKey) => innerKey.ToBytes(BaseDataType);

      protected override T Parse(string innerKey) => BaseDataType.CustomParse(innerKey);

      public override T Parse(long innerKey) => StorageKey.KeyToBytes(innerKey).ToDataType(BaseDataType);
   }
}
