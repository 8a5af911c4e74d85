/*
 * Wraps a JsonDeserializer and forwards the target Type and both Deserialize overloads to it, so
 * the constructor argument decides what type later calls produce.
 */
using System;
using System.Collections.Generic;

namespace Evtero.JSON.Legacy
{
	public class JSONSerializer
	{
		private readonly JsonDeserializer _deserializer = new JsonDeserializer();

		public JSONSerializer(Type type)
		{
			Type = type;
		}

		public Type Type
		{
			get { return _deserializer.Type; }
			set { _deserializer.Type = value; }
		}

		public object Deserialize(Dictionary<string, object> json)
		{
			return _deserializer.Deserialize(json);
		}

		public object Deserialize(Dictionary<string, object> json, string key)
		{
			return _deserializer.Deserialize(json, key);
		}
	}
}
