using System.Collections.Generic;
using Sellerix.Storage.Items;
using Sellerix.Storage.Items.Attributes;

namespace Sellerix.Tests {
    /// <summary>
    /// The caller's record type with a localized field at index 1.
    /// </summary>
    public class TitledRecord : BaseStorageItem {

        [Data(Desc = "Number", Index = 0)]
        public int Number => Get<int>(0);

        [Data(Desc = "Title", Index = 1)]
        public Dictionary<string, string> Title => Get<Dictionary<string, string>>(1);
    }
}
