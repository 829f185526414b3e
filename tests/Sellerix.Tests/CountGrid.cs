using Sellerix.Example;
using Sellerix.Storage.Items.Grids;

namespace Sellerix.Tests {
    /// <summary>
    /// The caller's static grid: byte keys from 1 to its count, kept as a byte.
    /// </summary>
    public class CountGrid : BaseStaticGSI<byte, PriceRow, byte> {

        public override byte GridKey => 2;

        protected override byte ConvertKey(int i) => (byte)i;

        protected override byte Convert(int i) => (byte)i;

        protected override int Convert(byte i) => i;

        protected override byte[] Parse(byte innerKey) => new[] { innerKey };

        protected override byte Parse(string innerKey) => byte.Parse(innerKey);

        public override byte Parse(long innerKey) => (byte)innerKey;
    }
}
