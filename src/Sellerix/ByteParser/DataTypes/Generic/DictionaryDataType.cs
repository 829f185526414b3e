using System.Collections;

namespace Sellerix.ByteParser.DataTypes.Generic {
    /// <summary>
    /// Defaults to an empty dictionary; two dictionaries are unchanged when they hold the same
    /// keys with equal values.
    /// </summary>
    public abstract class DictionaryDataType<T> : BaseDataType<T> where T : class, IDictionary, new() {

        public override object GetDefaultObject => new T();

        public override bool IsObjectsChanged(object oldObject, object newObject) {
            if (!(oldObject is T oldDictionary) || !(newObject is T newDictionary))
                return !Equals(oldObject, newObject);

            if (oldDictionary.Count != newDictionary.Count)
                return true;

            foreach (DictionaryEntry entry in oldDictionary)
                if (!newDictionary.Contains(entry.Key) || !Equals(entry.Value, newDictionary[entry.Key]))
                    return true;

            return false;
        }
    }
}
