using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;

namespace SoltaRia.GALRILOR.Domain.Data
{
    public static class EntryHelper
    {
        /// <summary>
        /// Compares every current value of a modified entry with its original value. An entry whose
        /// values are all back to the original is set Unchanged. Returns whether any value differs.
        /// </summary>
        public static bool CheckIfPropertiesChanged<T>(DbEntityEntry<T> entry) where T : class
        {
            bool changed = entry.CurrentValues.PropertyNames.Any(name => !AreEqual(entry.OriginalValues[name], entry.CurrentValues[name]));
            if (!changed)
            {
                entry.State = EntityState.Unchanged;
            }
            return changed;
        }

        private static bool AreEqual(object original, object current)
        {
            if (original is byte[] originalBytes && current is byte[] currentBytes)
            {
                return originalBytes.SequenceEqual(currentBytes);
            }
            return Equals(original, current);
        }
    }
}
