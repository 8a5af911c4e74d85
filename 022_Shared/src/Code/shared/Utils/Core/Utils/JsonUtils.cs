/*
 * Copies dictionary values onto matching fields of an object through reflection. Each value is
 * converted to the field's type by serializing it to JSON and deserializing it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Evtero.Ext;
using Newtonsoft.Json;
using NativeRuntimeReflectionExtensions = System.Reflection.RuntimeReflectionExtensions;

namespace SYDENOR.Common.Utils
{
	public static class JsonUtils
	{
		public static void SetFieldsFor(object @this, Dictionary<string, object> data)
		{
			if (!EnumerableExt.IsNullOrEmpty(data))
			{
				IEnumerable<FieldInfo> runtimeFields = NativeRuntimeReflectionExtensions.GetRuntimeFields(@this.GetType());
				foreach (KeyValuePair<string, object> pair in data)
				{
					// Keys equal to "name" in any case are skipped.
					if (!(pair.Key.ToLower() == "name"))
					{
						// A field whose name equals the key, ignoring case, is tried first.
						// Otherwise the key acts as a case-insensitive regex that can match part
						// of a name, so "count" also matches "countMax". Only the first matching
						// field is set.
						foreach (FieldInfo fieldInfo in runtimeFields.OrderByDescending(f => string.Equals(f.Name, pair.Key, StringComparison.OrdinalIgnoreCase)))
						{
							if (Regex.IsMatch(fieldInfo.Name, pair.Key, RegexOptions.IgnoreCase))
							{
								object value = JsonConvert.DeserializeObject(JsonConvert.SerializeObject(pair.Value), fieldInfo.FieldType);
								fieldInfo.SetValue(@this, value);
								break;
							}
						}
					}
				}
			}
		}
	}
}
