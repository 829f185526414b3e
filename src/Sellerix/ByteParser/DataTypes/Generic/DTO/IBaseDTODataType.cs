/*
 * Lets callers read a DTO data type's member count without knowing its T.
 */
namespace Sellerix.ByteParser.DataTypes.Generic.DTO {
    public interface IBaseDTODataType {
        byte PropertiesCount { get; }
    }
}
