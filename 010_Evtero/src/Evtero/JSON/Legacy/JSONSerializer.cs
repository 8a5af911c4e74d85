using System;
using System.Collections.Generic;

namespace Evtero.JSON.Legacy
{
	/// <summary>
	/// The older JSON reader of the scene descriptions: reads a JSON object (as JSONReader gives it) into an object of
	/// Type through the members' JSONValue attributes, with JsonDeserializer's rules; the object's key in the scene
	/// goes to its JSONKey member (a description's Id). Type may change between reads.
	/// </summary>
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
