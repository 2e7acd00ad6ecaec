using System;

namespace CSharpExample.Lists 
{
    /// <summary>
    /// Класс используется для хранения списков
    /// </summary>
    public class ListItemValue
    {
        /// <summary>
        /// Ключ значения списка
        /// </summary>
        public string Key { get; set; }
        
        /// <summary>
        /// Значение
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Two items are equal when their keys match, whatever their labels; Key must be set before
        /// comparing or hashing.
        /// </summary>
        public override bool Equals(Object obj)
        {
            var other = obj as ListItemValue;

            return other != null && other.Key.Equals(this.Key);
        }

        public override int GetHashCode()
        {
            return this.Key.GetHashCode();
        }

    }
}
