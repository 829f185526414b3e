/*
 * Multi-key dynamic grid keyed by a DTO struct; the constructor sets the primary key length to the
 * property count of the DTO data type.
 */
using Sellerix.ByteParser.DataTypes.Generic.DTO;
using Sellerix.Storage.Items.Attributes;
using Sellerix.Types.Interfaces;

namespace Sellerix.Storage.Items.Grids {
    public abstract class DtoDynamicGSI<TDTO, TR>
                : MultiKeyDynamicGSI<TDTO, TR>
                where TDTO : struct, IBaseDTO where TR : GridRowStorageItem {

        public sealed override byte InnerGridPrimaryKeyLength { get; }

        protected DtoDynamicGSI() => InnerGridPrimaryKeyLength = ((IBaseDTODataType)BaseDataType).PropertiesCount;
    }
}
