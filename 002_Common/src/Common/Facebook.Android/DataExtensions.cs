/*
 * Converts graph user JSON into the app's user and friend models and extracts the granted
 * permissions. ToUser reads most fields with Opt calls and defaults, while GetPermissions expects
 * a data array whose entries each have status and permission strings.
 */
using System;
using System.Collections.Generic;

using Facebook.Common.Model;

using Newtonsoft.Json;

using Org.Json;

using Facebook.Common.DTO;
using Xamarin.Facebook.Model;

namespace Facebook.Android
{
	public static class DataExtensions
	{
		public static FacebookUser ToUser(this IGraphUser dto)
		{
			if (dto == null)
				throw new ArgumentNullException("dto");

			JSONObject jsonObject = dto.InnerJSONObject;

			int friends = 0;
			// The friend count prefers summary.total_count. Without a summary it falls back to the
			// length of friends.data, and it stays 0 when neither exists; for example, a data
			// array of three friends with no summary gives 3.
			JSONObject friendsObject = jsonObject.OptJSONObject("friends");
			if (friendsObject != null)
			{
				JSONObject summaryObject = friendsObject.OptJSONObject("summary");
				if (summaryObject != null)
				{
					friends = summaryObject.GetInt("total_count");
				}
				else
				{
					JSONArray jsonArray = friendsObject.OptJSONArray("data");
					if (jsonArray != null)
					{
						friends = jsonArray.Length();
					}
					else
					{
						friends = 0;
					}
				}
			}

			// OptString yields an empty string when gender is absent, and that maps to Gender.None
			// below.
			string gender = jsonObject.OptString("gender");

			List<string> likedPagesList = new List<string>();
			JSONObject likes = jsonObject.OptJSONObject("likes");
			if (likes != null)
			{
				JSONArray data = likes.OptJSONArray("data");
				if (data != null)
				{
					for (int i = 0; i < data.Length(); i++)
					{
						likedPagesList.Add(data.GetJSONObject(i).GetString("id"));
					}
				}
			}

			// Unlike the optional fields, permissions is read with GetJSONObject, which throws a
			// JSONException when the key is missing.
			var permList = GetPermissions(jsonObject.GetJSONObject("permissions"));

			FacebookUser user = new FacebookUser
			{
				Name = dto.Name,
				FirstName = dto.FirstName,
				LastName = dto.LastName,
				Id = dto.Id,
				Email = jsonObject.OptString("email"),
				Gender = string.Equals(gender, "male", StringComparison.OrdinalIgnoreCase) ?
					Common.Model.Gender.Male
					: string.Equals(gender, "female", StringComparison.OrdinalIgnoreCase) ?
					Common.Model.Gender.Female
					: Common.Model.Gender.None,
				FriendsCount = friends,
				LikedPages = likedPagesList.ToArray(),
				Permissions = permList.ToArray()
			};
			return user;
		}

		public static List<string> GetPermissions(JSONObject map)
		{
			List<string> permissions = new List<string>();

			JSONArray data = map.GetJSONArray("data");
			for (int i = 0; i < data.Length(); i++)
			{
				JSONObject info = data.Get(i) as JSONObject;
				// Only entries whose status is exactly "granted" are kept; entries with any other
				// status are skipped.
				if (info.GetString("status") == "granted")
				{
					permissions.Add(info.GetString("permission"));
				}
			}
			return permissions;
		}

		public static FacebookFriend ToFriend(this IGraphUser dto)
		{
			if (dto == null)
				throw new ArgumentNullException("dto");

			JSONObject jsonObject = dto.InnerJSONObject;

			// installed defaults to false when it is missing. The picture URL is null unless both
			// picture and picture.data are JSON objects.
			FacebookFriend user = new FacebookFriend
			{
				FirstName = dto.FirstName,
				LastName = dto.LastName,
				Id = dto.Id,
				FullName = dto.Name,
				IsAppUser = jsonObject.OptBoolean("installed", false),
				PictureUrl = (jsonObject.OptJSONObject("picture") != null) ?
					(jsonObject.OptJSONObject("picture").OptJSONObject("data") != null) ?
					jsonObject.OptJSONObject("picture").OptJSONObject("data").OptString("url")
					: null
					: null,
			};
			return user;
		}
	}
}
