/*
 * Shared names and keys for the Game318 icon model: animation names, bang-sound keys and the scene
 * ids of those sounds.
 */
using System.Runtime.CompilerServices;
namespace BRITEVEX.Machines.Slots.Games.Game318
{
	/// <summary>
	/// Class DiamondLifeConst.
	/// </summary>
	class DiamondLifeConst
	{
		public const string AnimationName = "anim0";
		public const string ExplodeAnimationName = "anim1";

		/// <summary>
		/// Keys into the icon model's _bangSounds; they match the order in which the special, hi
		/// and low sounds are loaded.
		/// </summary>
		public const int SpecialSoundIndex = 0;
		public const int HiSoundIndex = 1;
		public const int LowSoundIndex = 2;

		/// <summary>
		/// Icon ids above 6 use the low sound, while 6 itself uses the hi sound.
		/// </summary>
		public const int MinLowIconId = 6;

		public const string SpecialSoundId = "special";
		public const string HiIconSoundId = "hi";
		public const string LowIconSoundId = "low";
	}
}
