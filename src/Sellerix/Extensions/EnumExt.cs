using System;

namespace Sellerix.Extensions {
    public static class EnumExt {

        public static T[] Elements<T>() where T : struct, Enum => (T[])Enum.GetValues(typeof(T));

        /// <summary>
        /// Takes a member's name or its number.
        /// </summary>
        public static T ParseToEnum<T>(this string value) where T : struct, Enum => (T)Enum.Parse(typeof(T), value);
    }
}
