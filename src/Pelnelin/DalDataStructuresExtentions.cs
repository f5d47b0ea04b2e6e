/*
 * Get-or-create lookup for dictionaries: an absent key receives a new default-constructed value,
 * which is returned.
 */
using System.Collections.Generic;

namespace Pelnelin
{
    public static class DalDataStructuresExtentions
    {
        public static V DalSafeGet<K, V>(this Dictionary<K, V> dic, K key) where V : new()
        {
            V res;
            if (!dic.TryGetValue(key, out res))
            {
                res = new V();
                // Stored so later calls share this instance.
                dic[key] = res;
            }
            return dic[key];
        }
    }
}
