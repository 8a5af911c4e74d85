/*
 * Looks up display text by key in a dictionary replaced once loading is done, falling back to the
 * key itself for unknown keys. For example, GetString("Yes") returns "Yes" while the dictionary is
 * empty.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.TextResources
{
    public class Translator: ITranslator
    {
        private IReadOnlyDictionary<string, string> _strings = new Dictionary<string, string>();
        
        internal void SetTranslations(IReadOnlyDictionary<string, string> strings)
        {
            // Null is rejected, so later lookups never run against a null dictionary.
            _strings = strings ?? throw new ArgumentNullException(nameof(strings));
        }
        
        public string GetString(string key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key), "String identifier cannot be null.");
            }

            if (!_strings.TryGetValue(key, out var translation))
            {
                return key;
            }
            
            return translation;
        }
    }
}
