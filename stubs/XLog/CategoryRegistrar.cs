// Stand-in for XLog's CategoryRegistrar (XLog logging library): gives each log category name its own bit.
using System.Collections.Generic;

namespace XLog
{
    public class CategoryRegistrar
    {
        private readonly Dictionary<string, long> _categories = new Dictionary<string, long>();

        public long Register(string name)
        {
            lock (_categories)
            {
                if (!_categories.TryGetValue(name, out long category))
                {
                    category = 1L << _categories.Count;
                    _categories.Add(name, category);
                }
                return category;
            }
        }
    }
}
