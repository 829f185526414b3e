/*
 * Key of a whole grid: a single byte built from the grid key, which is also kept as GridKey
 * together with the length of its rows' inner keys.
 */
using Sellerix.Storage.Interfaces.Items.Grids;
using System;

namespace Sellerix.Storage.Items.Grids
{
   public class GridStorageKey : StorageKey, IGridStorageKey
   {
      public byte GridKey { get; }
      public byte GridPrimaryKeyLength { get; }
      protected GridStorageKey() : base(Array.Empty<byte>()) { }
      protected GridStorageKey(params byte[] bytes) : base(bytes) { }
      public GridStorageKey(byte gridKey, byte gridPrimaryKeyLength) : base(gridKey) => (GridKey, GridPrimaryKeyLength) = (gridKey, gridPrimaryKeyLength);
   }
}
