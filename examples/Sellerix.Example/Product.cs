using System.Collections.Generic;
using Sellerix.Storage.Items;
using Sellerix.Storage.Items.Attributes;

namespace Sellerix.Example {
    /// <summary>
    /// The caller's record type: a number, a name and a localized title.
    /// </summary>
    public class Product : BaseStorageItem {

        [Data(Desc = "Number", Index = 0)]
        public int Number => Get<int>(0);

        [Data(Desc = "Name", Index = 1)]
        public string Name => Get<string>(1);

        /// <summary>
        /// Declares the localized slot: its type picks LocalizedDictionaryDataType. The text in the
        /// instance's language is read with Title.
        /// </summary>
        [Data(Desc = "Title", Index = 2)]
        protected Dictionary<string, string> Titles { get; }

        public string Title => Get<string>(2);
    }
}
