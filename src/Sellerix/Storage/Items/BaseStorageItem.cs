/*
 * Extends the byte binder with a storage key, a version and an item instance, and resolves
 * localized fields by looking up separate LocalizedSI records keyed by this item's key, a language
 * code and the field index. Each public Init first runs the binder's matching Init (bytes,
 * defaults, objects or strings) and then sets the key, version and instance, so SK and
 * StorageItemInstance throw InvalidOperationException until one of them has run. Field
 * descriptions come from a cache shared per type and are used only by ToString.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.Extensions.Logging;
using Sellerix.Storage.Interfaces;
using Sellerix.Storage.Interfaces.Items;
using Sellerix.Storage.Items.Attributes;

namespace Sellerix.Storage.Items {
    public abstract class BaseStorageItem : DataTypesToBytesBinder, IBaseStorageItem {

        private string[] _description;

        private IStorageKey _sk;

        private IStorageItemInstance _storageItemInstance;

        /// <summary>
        /// Filled on first read and then kept per instance; the array itself comes from the
        /// per-type cache, indexed like the data fields.
        /// </summary>
        public string[] Descriptions =>
                _description ?? (_description =
                                        StorageTypeCache.DescriptionStorageTypeCache.Instance.Get(GetType()));

        public IStorageKey SK {
            get => _sk ?? throw new System.InvalidOperationException("BaseStorageItem is not initialized! SK is null");
            protected set => _sk = value;
        }

        protected override string StorageKeyString => SK.ToString();

        public int Version { get; private set; }

        public virtual bool NotSync => false;

        protected IStorageItemInstance StorageItemInstance {
            get => _storageItemInstance ??
                   throw new System.InvalidOperationException(
                        "BaseStorageItem is not initialized! StorageItemInstance is null");
            private set => _storageItemInstance = value;
        }

        /// <summary>
        /// The binder's result is returned, but key, version and instance are set even when the
        /// byte Init returned false.
        /// </summary>
        public bool Init(IStorageKey storageKey, byte[] bytes, int storageItemVersion, IStorageItemInstance storageItemInstance, ILogger log) {
            var res = this.Init(bytes, log);
            this.Init(storageKey, storageItemVersion, storageItemInstance);
            return res;
        }

        /// <summary>
        /// The binder's Init(log) fills Data with each data type's default object and encodes them.
        /// </summary>
        public bool Init(IStorageKey storageKey, int storageItemVersion, IStorageItemInstance storageItemInstance, ILogger log) {
            var res = this.Init(log);
            this.Init(storageKey, storageItemVersion, storageItemInstance);
            return res;
        }

        public bool Init(IStorageKey storageKey, object[] objects, int storageItemVersion, IStorageItemInstance storageItemInstance, ILogger log) {
            var res = this.Init(objects, log);
            this.Init(storageKey, storageItemVersion, storageItemInstance);
            return res;
        }

        /// <summary>
        /// The string Init has no result, so this overload reports nothing back.
        /// </summary>
        public void Init(IStorageKey storageKey, string[] strings, int storageItemVersion, IStorageItemInstance storageItemInstance, ILogger log) {
            this.Init(strings, log);
            this.Init(storageKey, storageItemVersion, storageItemInstance);
        }

        private void Init(IStorageKey storageKey, int storageItemVersion, IStorageItemInstance storageItemInstance) {
            this.SK = storageKey;
            this.Version = storageItemVersion;
            this.StorageItemInstance = storageItemInstance;
        }

        /// <summary>
        /// Uses the language of the item instance, so the same field can give different text as
        /// that language changes.
        /// </summary>
        public override string GetLocalized(byte index) =>
                GetLocalized(index, this.StorageItemInstance.Language);

        /// <summary>
        /// One lookup per language; a missing record yields an empty string. Unlike the protected
        /// overload this does not check IsLocalized first, and a repeated language code makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public Dictionary<string, string> GetLocalized(string[] languages, byte index) {
            var res = new Dictionary<string, string>(languages.Length);

            foreach (var lng in languages) {
                var langKey = LocalizedSK.Create(this.SK, lng, index);
                var localized = this.StorageItemInstance.Get<LocalizedSI>(langKey, this.Version);
                res.Add(lng, localized == null ? string.Empty : localized.Text);
            }

            return res;
        }

        /// <summary>
        /// A non-localized index returns an empty string without any lookup. This item's Version
        /// and the optional storageItemVersion are both passed on to the instance's Get.
        /// </summary>
        protected string GetLocalized(byte index, string langCode, int? storageItemVersion = null) {
            if (!IsLocalized(index))
                return string.Empty;

            var localized = this.StorageItemInstance.Get<LocalizedSI>(LocalizedSK.Create(this.SK, langCode, index), this.Version, storageItemVersion);
            return localized == null ? string.Empty : localized.Text;
        }
        
        /// <summary>
        /// The base rule accepts every item and leaves the message null.
        /// </summary>
        public virtual bool Validate(out string errorMessage) {
            errorMessage = null;
            return true;
        }
        
        /// <summary>
        /// Produces entries like "Text" = Hello; with localized fields shown in the instance
        /// language and all others as their stored object.
        /// </summary>
        public override string ToString() {
            
            var sb = new StringBuilder();
            for (byte i = 0; i < this.Descriptions.Length; i++) {
                var value = this.IsLocalized(i) ? GetLocalized(i) : GetObject(i);
                
                sb.AppendFormat("\"{0}\" = {1}; ", this.Descriptions[i], value);
            }

            return sb.ToString();
        }
    }
}
