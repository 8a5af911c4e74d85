/*
 * Turns a numeric log-category flag mask into a dash-separated label and caches one label per
 * distinct mask, so the bit scan runs once per mask. Enum names are cached by the static
 * constructor and looked up during the scan.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Shared.Logging
{
    public class CategoryFormatter
    {
        private const string Separator = "-";

        private static readonly Dictionary<long, string> CachedOutputCategories = new Dictionary<long, string>();
        private static readonly Dictionary<LogCategory, string> LogValuesCache = new Dictionary<LogCategory, string>();
        private static readonly LogCategory[] CategoryValues = (LogCategory[]) Enum.GetValues(typeof(LogCategory));

        static CategoryFormatter()
        {
            foreach (var categoryValue in CategoryValues)
            {
                LogValuesCache.Add(categoryValue, categoryValue.ToString());
            }
        }

        public static string Get(long categories)
        {
            // The static cache is shared by all callers. The lock keeps lookup and insert
            // together, so two threads cannot both add the same key, which would make
            // Dictionary.Add throw.
            lock (CachedOutputCategories)
            {
                string result;
                if (!CachedOutputCategories.TryGetValue(categories, out result))
                {
                    result = CombineCategories((LogCategory) categories);
                    CachedOutputCategories.Add(categories, result);
                }

                return result;
            }
        }

        private static string CombineCategories(LogCategory categories)
        {
            var sb = StaticStringBuilderPool.Get();
            sb.Append(Separator);
            foreach (var category in CategoryValues)
            {
                // A member matches only when every one of its bits is set in the mask. With
                // members X and Y set, the label is "-X-Y-", in the order Enum.GetValues returns
                // them.
                if ((category & categories) == category)
                {
                    sb.Append(LogValuesCache[category]);
                    sb.Append(Separator);
                }
            }

            return sb.ToString();
        }
    }
}
