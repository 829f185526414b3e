/*
 * Storage item holding one localized text at field 0; a missing text reads as empty.
 */
using Sellerix.Storage.Items.Attributes;

namespace Sellerix.Storage.Items {
    [Preserve]
    public class LocalizedSI : BaseStorageItem {

        [Data(Desc = "Text", Index = 0)]
        public string Text => Get<string>(0) ?? "";
    }
}
