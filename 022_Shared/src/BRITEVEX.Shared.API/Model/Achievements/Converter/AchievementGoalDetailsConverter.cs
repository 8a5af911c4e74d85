/*
 * A read-only Json.NET converter that builds an AchievementGoalDetailsDto from a JSON object. The
 * goal and userState fields of that object hold JSON text, which is parsed a second time into
 * UserGoal and UserState. CanWrite is false, so the serializer never reaches WriteJson's
 * exception.
 */
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRITEVEX.Shared.API.Model.Achievements.Converter
{
	internal class AchievementGoalDetailsConverter : JsonConverter
	{
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException("This method not supported for this class");
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
			JsonSerializer serializer)
		{
			JObject jObject = JObject.Load(reader);
			return new AchievementGoalDetailsDto
			{
				id = jObject.Value<long>("id"),
				guid = jObject.Value<string>("guid"),
				ruleId = jObject.Value<long>("ruleId"),
				description = jObject.Value<string>("description"),
				goal = JObject.Parse(jObject.Value<string>("goal")).ToObject<UserGoal>(),
				userState = JObject.Parse(jObject.Value<string>("userState")).ToObject<UserState>()
			};
		}
		
		public override bool CanConvert(Type objectType)
		{
			// IsSubclassOf is false for AchievementGoalDetailsDto itself, so only derived types
			// match.
			return objectType.GetTypeInfo().IsSubclassOf(typeof(AchievementGoalDetailsDto));
		}

		public override bool CanWrite => false;
	}
}
