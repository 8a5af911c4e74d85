/*
 * Immutable view of a jackpot win. It merges server data read from a JackpotWinnerDto with display
 * data the caller supplies, such as the name, the game, the avatar URL and an avatar factory.
 */
using Evtero.Sprite;
using BRITEVEX.Jackpot.API.Dto;
using BRITEVEX.Jackpot.API.Model;
using System;

namespace BRITEVEX.Jackpot.API.Model
{
	public class JackpotWinnerModel
	{
		public readonly bool IsMe;
		public readonly string SnId;
		public readonly string JackpotName;
		public readonly string Name;
		public readonly double Prize;
		public readonly string Game;
		/// <summary>
		/// Timestamp is the only field that is not readonly, so it can still be changed after
		/// construction.
		/// </summary>
		public long Timestamp;
		public readonly Func<SpriteFrameSheet> StandaloneAvatarFactory;
		public readonly JackpotKind Kind;
		public readonly string AvatarUrl;

		/// <summary>
		/// dto must not be null; the pool name, user id, prize and timestamp come from it, and
		/// every other value comes from the arguments.
		/// </summary>
		public JackpotWinnerModel(JackpotWinnerDto dto, string avatarUrl, string name, string game, bool isMe, JackpotKind kind, Func<SpriteFrameSheet> standaloneAvatar)
		{
			JackpotName = dto.pool_name;
			Name = name;
			IsMe = isMe;
			Game = game;
			SnId = dto.user_sn_id;
			Prize = dto.prize;
			Timestamp = dto.timestamp;
			Kind = kind;
			StandaloneAvatarFactory = standaloneAvatar;
			AvatarUrl = avatarUrl;
		}
	}
}
