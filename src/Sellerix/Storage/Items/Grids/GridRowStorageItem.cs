/*
 * Base type for grid rows; it adds no members of its own.
 */
using Sellerix.Storage.Items.Attributes;
using Sellerix.Storage.Interfaces.Items.Grids;

namespace Sellerix.Storage.Items.Grids
{
   public abstract class GridRowStorageItem : BaseStorageItem, IGridRowStorageItem {
   }
}
