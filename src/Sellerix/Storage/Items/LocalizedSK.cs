/*
 * Builds a localized text's key by appending the UTF-8 bytes of a language code and then the field
 * index to the owner key's bytes.
 */
using System;
using System.Text;
using Sellerix.Storage.Interfaces.Items;

namespace Sellerix.Storage.Items {
    public class LocalizedSK : StorageKey {

        public LocalizedSK(long key) : base(key) { }

        protected LocalizedSK(params byte[] bytes) : base(bytes) { }

        public LocalizedSK(IStorageKey key, params byte[] bytes) : base(key, bytes) { }

        /// <summary>
        /// For "EN" and index 3 the appended bytes are the two code bytes then 3. A null or empty
        /// code throws ArgumentNullException, and reading Key throws once the owner's bytes plus
        /// these exceed eight.
        /// </summary>
        public static LocalizedSK Create(IStorageKey storageKey, string languageCode, byte propertyIndex) {

            if (string.IsNullOrEmpty(languageCode))
                throw new ArgumentNullException(nameof(languageCode));

            var lng = Encoding.UTF8.GetBytes(languageCode);

            var bytes = new byte[lng.Length + 1];

            for (var i = 0; i < lng.Length; i++)
                bytes[i] = lng[i];

            bytes[lng.Length] = propertyIndex;

            return new LocalizedSK(storageKey, bytes);
        }
    }
}
