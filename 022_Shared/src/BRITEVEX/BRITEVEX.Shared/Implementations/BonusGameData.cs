/*
 * Identifies a bonus game by guid, obsolete skin id, comma-separated type list and launch mode,
 * and round-trips through a dictionary keyed guid, skinId, type and launchMode.
 */
using System.Collections.Generic;
using System.Linq;
using EventBus.Events.Data;

namespace BonusGame.Api.Model.Dto
{
	public class BonusGameData : IFastDeserializable, IFastSerializable
	{
		public string Guid;

		[System.Obsolete("The property is not supported by External Bonus Game any more, please use Type for bonus matching instead")]
		public int SkinId;
		
		public string Type;
		public BonusLaunchModes LaunchMode;

		public BonusGameData() { }

		public BonusGameData(string guid, int skinId, string type, BonusLaunchModes launchMode)
		{
			Guid = guid;
			SkinId = skinId;
			Type = type;
			LaunchMode = launchMode;
		}

		public BonusGameData Clone()
		{
			return new BonusGameData(Guid, SkinId, Type, LaunchMode);
		}

		/// <summary>
		/// True if all fields match or the type lists share an entry, e.g. "a,b" and "b,c" share
		/// "b"; entries are not trimmed.
		/// </summary>
		public bool IsCompatible(BonusGameData bonusGameData)
		{
			if (Equals(bonusGameData))
			{
				return true;
			}

			var localTypes = Type.Split(',');
			var fetchedTypes = bonusGameData.Type.Split(',');
			return localTypes.Intersect(fetchedTypes).Any();
		}

		/// <summary>
		/// This is an overload, not an override of object.Equals.
		/// </summary>
		public bool Equals(BonusGameData bonusGameData)
		{
			return Guid == bonusGameData.Guid
				   && SkinId == bonusGameData.SkinId
				   && Type == bonusGameData.Type
				   && LaunchMode == bonusGameData.LaunchMode;
		}

		/// <summary>
		/// A missing key throws KeyNotFoundException; skinId and launchMode must be boxed ints or
		/// the enum.
		/// </summary>
		public void Deserialize(IDictionary<string, object> data)
		{
			Guid = data["guid"].ToString();
			SkinId = (int) data["skinId"];
			Type = data["type"].ToString();
			LaunchMode = (BonusLaunchModes) data["launchMode"];
		}

		public IDictionary<string, object> Serialize()
		{
			return new Dictionary<string, object>
			{
				{"guid", Guid},
				{"skinId", SkinId},
				{"type", Type},
				{"launchMode", LaunchMode}
			};
		}
	}
}
