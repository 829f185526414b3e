/*
 * Key of one grid row, made from the grid key byte, the typed inner key and its bytes, along with
 * the inner key length.
 */
using System;
using Sellerix.ByteParser;
using Sellerix.Storage.Interfaces.Items.Grids;

namespace Sellerix.Storage.Items.Grids
{
   public class GridRowStorageKey<T> : StorageKey<T>, IGridRowStorageKey where T : struct
   {
      public byte GridPrimaryKeyLength { get; }
      protected GridRowStorageKey() : base(Array.Empty<byte>()) { }
      protected GridRowStorageKey(params byte[] bytes) : base(bytes) { }
      public GridRowStorageKey(byte innerKeyLength, T innerKey, byte gridKey, params byte[] bytes) : base(gridKey, innerKey, bytes) => GridPrimaryKeyLength = innerKeyLength;

      /// <summary>
      /// Views show only the inner key, not the grid key.
      /// </summary>
      public override string ToViewString() => InnerKey.ToString();
   }
}
