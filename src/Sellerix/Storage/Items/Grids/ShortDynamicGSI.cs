/*
 * Grid keyed by 16-bit signed integers, each stored as two bytes with the low byte first.
 */
using Sellerix.Storage.Items.Attributes;
using Sellerix.Storage.Interfaces.Items;

namespace Sellerix.Storage.Items.Grids
{
   public abstract class ShortDynamicGSI<TR> : DynamicGSI<short, TR> where TR : GridRowStorageItem
   {
      /// <summary>
      /// For example, 258 (0x0102) gives the bytes {0x02, 0x01}.
      /// </summary>
      protected sealed override byte[] Parse(short innerKey) => new[] { (byte)innerKey, (byte)(innerKey >> 8) };
      protected sealed override short Parse(string innerKey) => short.Parse(innerKey);
      /// <summary>
      /// The cast keeps only the low 16 bits of the long.
      /// </summary>
      public sealed override short Parse(long innerKey) => (short)innerKey;
   }
}
