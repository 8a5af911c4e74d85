/*
 * Applies a config dictionary to a target object, routing by its formatType entry to a handler
 * that subclasses register in Builder and otherwise falling back to default field setting.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Machines.SlotEngine.Builders
{
    public class BaseConfigBuilder<T> where T: class
    {
        protected readonly Dictionary<string, Action<Dictionary<string, object>, T>> Builder = new Dictionary<string, Action<Dictionary<string, object>, T>>();
        public void ApplyConfig(Dictionary<string, object> data, T target)
        {
            data.TryGetValue("formatType", out var formatType);
            var type = formatType.Str();
            // Both a formatType entry and a registered handler are needed; after a handler runs,
            // the default is skipped.
            if (formatType != null && Builder.ContainsKey(type))
            {
                Builder[type](data, target);
                return;
            }

            DefaultConfigInit(data, target);
        }

        protected virtual void DefaultConfigInit(Dictionary<string, object> data, T target)
        {
            JsonUtils.SetFieldsFor(target, data);
        }
    }
}
