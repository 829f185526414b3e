/*
 * Grid keyed by 16-bit unsigned integers, each stored as two bytes with the low byte first.
 */
using Sellerix.Storage.Items.Attributes;
using Sellerix.Storage.Interfaces.Items;

namespace Sellerix.Storage.Items.Grids
{
   public abstract class UShortDynamicGSI<TR> : DynamicGSI<ushort, TR> where TR : GridRowStorageItem
   {
      /// <summary>
      /// For example, 513 (0x0201) gives the bytes {0x01, 0x02}.
      /// </summary>
      protected sealed override byte[] Parse(ushort innerKey) => new[] { (byte)innerKey, (byte)(innerKey >> 8) };
      protected sealed override ushort Parse(string innerKey) => ushort.Parse(innerKey);
      /// <summary>
      /// The cast keeps only the low 16 bits.
      /// </summary>
      public sealed override ushort Parse(long innerKey) => (ushort)innerKey;
   }
}
