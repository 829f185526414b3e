/*
 * Builds a grid keyed by the members of an enum. The enum's data type is resolved once in the
 * constructor and used to turn keys into bytes and back. The key set is every enum element minus
 * ExcludeInnerKeys; it is computed on the first read and cached in the inherited _keys field.
 */
using System;
using System.Collections.Generic;
using Sellerix.ByteParser;
using Sellerix.ByteParser.DataTypes;
using Sellerix.Extensions;
using Sellerix.Storage.Interfaces.Items;

namespace Sellerix.Storage.Items.Grids
{
   public abstract class EnumKeyGSI<TKey, TRow> : GridStorageItem<TKey, TRow> where TKey : struct, Enum where TRow : GridRowStorageItem
   {
      private readonly BaseDataType<TKey> _baseDataType;

      protected virtual HashSet<TKey> ExcludeInnerKeys => null;
      protected EnumKeyGSI() => _baseDataType = BaseLibrary.GetValue<TKey>();

      protected override IEnumerable<TKey> InnerKeys
      {
         get
         {
            // Once _keys is set it is returned, so ExcludeInnerKeys is read only on the first
            // call.
            if (_keys != null) return _keys;
            
            var exclude = ExcludeInnerKeys;
            var elements = EnumExt.Elements<TKey>();
            
            if (exclude == null) return _keys = new HashSet<TKey>(elements);
            var included = new TKey[elements.Length - exclude.Count];
            
            for (int i = 0, j = 0; i < elements.Length; i++)
            {
               var o = elements[i];
               if (!exclude.Contains(o)) included[j++] = o;
            }

            return _keys = new HashSet<TKey>(included);
         }
      }

      protected sealed override TKey Parse(string innerKey) => innerKey.ParseToEnum<TKey>();

      protected override byte[] Parse(TKey innerKey) => innerKey.ToBytes(_baseDataType);

      /// <summary>
      /// StorageKey.KeyToBytes turns the numeric key into bytes, which the enum's data type then
      /// decodes.
      /// </summary>
      public override TKey Parse(long innerKey) => StorageKey.KeyToBytes(innerKey).ToDataType(_baseDataType);
   }
}
