/*
 * Multi-key grid whose key length is the number of type arguments of T, such as 2 for a
 * two-element tuple.
 */
namespace Sellerix.Storage.Items.Grids
{
   public abstract class TupleGSI<T, TR> : MultiKeyDynamicGSI<T, TR> where T : struct where TR : GridRowStorageItem
   {
      public sealed override byte InnerGridPrimaryKeyLength { get; }
      protected TupleGSI() => InnerGridPrimaryKeyLength = (byte)typeof(T).GetGenericArguments().Length;
   }
}
