using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Sellerix.ByteParser.DataTypes.Generic;

namespace Sellerix.Storage.DataTypes {
    /// <summary>
    /// Localized text takes no bytes in the record: Size is 0 and both writers emit nothing. Reads
    /// of a localized slot go through GetLocalized, which looks the text up by LocalizedSK.
    /// </summary>
    public class LocalizedDictionaryDataType : DictionaryDataType<Dictionary<string, string>> {

        public override byte Size => 0;

        public override void ToByteArray(BinaryWriter writer, object data) { }

        public override void WriteData(BinaryWriter writer, Dictionary<string, string> data) { }

        protected override Dictionary<string, string> Read(BinaryReader reader) {
            throw new Exception("LocalizedDictionaryDataType.Read was called! This should never happen");
        }

        public override object ToObject(BinaryReader reader) => "<Localized data>";

        /// <summary>
        /// Parses "EN:Hello DE:Hallo" into { EN = "Hello ", DE = "Hallo" }. The capture group keeps
        /// each code in the split result: ["", "EN", "Hello ", "DE", "Hallo"]. Text before the
        /// first code is skipped. The first text for a code wins.
        /// </summary>
        public override Dictionary<string, string> CustomParse(string value) {            
            var lngCodes = "([A-Z]{2}):";
            var arr = Regex.Split(value, lngCodes);
            var dict = new Dictionary<string, string>();

            for (var i = 1; i < arr.Length; i++) {                
                if (string.IsNullOrEmpty(arr[i]))
                    continue;

                var lngCodeMatch = Regex.Match(arr[i], @"^[A-Z]{2}");
                if (!lngCodeMatch.Success)
                    continue;

                // Regex.Split puts one element after every capture, even if it is empty, so this
                // step stays in range. A repeated code's text is stepped over too.
                i++;
                
                if (!dict.ContainsKey(lngCodeMatch.Value))
                    dict.Add(lngCodeMatch.Value, arr[i]);
            }

            return dict;
        }
    }
}
