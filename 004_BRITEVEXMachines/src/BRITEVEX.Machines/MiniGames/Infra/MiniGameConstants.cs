/*
 * String keys for minigame data, such as the keys ExtractAdditionalData looks up in a response's
 * additionalValues.
 */
namespace BRITEVEX.Machines.MiniGames.Infra
{
	public class MiniGameConstants
	{
		public const string IsGameRestored = "IS_BONUS_GAME_RESTORED";
		public const string JackPotKey = "JACKPOT";
		/// <summary>
		/// Lookups compare these string values, not the constant names, and several values here and
		/// below differ from their names. A changed value must still match the data it is compared
		/// with.
		/// </summary>
		public const string RestoreValuesKey = "RESTORE_ICONS";
		public const string RestoreChoicesKey = "RESTORE_CHOISES";
		public const string RestoreKeyPositionKey = "RESTORE_KEYPOSITION";
		public const string FailsKey = "FAILS";
		public const string RoomNumberKey = "NUMBER_OF_ROOM";
		public const string StateItemsKey = "STATE_ITEMS";
		public const string RandomIndexKey = "RANDOM_INDEX";
		public const string MultipliersKey = "MULTIPLIERS";
		public const string WildsKey = "WILDS";
		public const string KeysCounterKey = "KEYS_COUNTER";
		public const string AdditionalItemsKey = "ADDITIONAL_ITEMS";
		public const string IsUserChoiseInNewLevel = "USER_CHOISE_IN_NEW_LEWEL";
		public const string KeyPositionKey = "KEYPOSITION";
		public const string ItemColorKey = "ITEM_COLOR";
		public const string MultiplierKey = "MULTIPLIER";
		public const string BonusRoundKey = "BONUS_ROUND";
	}
}
