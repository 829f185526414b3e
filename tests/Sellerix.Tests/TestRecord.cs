using Sellerix.Storage.Items;
using Sellerix.Storage.Items.Attributes;

namespace Sellerix.Tests {
    /// <summary>
    /// The caller's record type: a number, a text and a bool; Read, ReadObject and Write reach the
    /// protected access.
    /// </summary>
    public class TestRecord : BaseStorageItem {

        [Data(Desc = "Number", Index = 0)]
        public int Number { get => Get<int>(0); set => SetObject(value, 0); }

        [Data(Index = 1)]
        public string Name { get => Get<string>(1); set => SetObject(value, 1); }

        [Data(Desc = "Active", Index = 2)]
        public bool Active => Get<bool>(2);

        public object Read(byte index) => Get<object>(index);

        public object ReadObject(int index) => GetObject(index);

        public void Write(object value, int index) => SetObject(value, index);
    }
}
