/*
 * Event ids exchanged with the pet book and in-game store modules: open requests, the initialize
 * and initialized handshake, errors, page-complete bonus restore, bonus start and finish, and an
 * available-price request with its answer.
 */
namespace BRITEVEX.Machines.Slots.Components.PetBook.ModulesReferences
{
	public class ReferencesEventBusEvents
	{
		public const string PetBookClosed = "SM.PetBookClosed";

		public const string OpenPetBook = "SM.OpenPetBook";
		public const string OpenPetBookAndPetStore = "SM.OpenPetBookAndPetStore";

		public const string InitializePetBook = "SM.InitializePetBook";
		public const string PetBookInitialized = "SM.PetBookInitialized";

		public const string OpenPetStore = "SM.OpenPetStore";

		public const string PetBookErrorOccured = "SM.PetBookErrorOccured";

		public const string PetBookRestorePageCompleteBonus = "SM.PetBookRestorePageCompleteBonus";
		public const string PetBookRestorePageCompleteBonusFinished = "SM.PetBookRestorePageCompleteBonusFinished";
		public const string PetBookRestorePageCompleteBonusStarted = "SM.PetBookRestorePageCompleteBonusStarted";

		public const string PetBookBonusesStarted = "SM.PetBookBonusesStarted";
		public const string PetBookBonusesFinished = "SM.PetBookBonusesFinished";

		/// <summary>
		/// The available-price request and its answer travel on the in-game store topic rather than
		/// the pet book topic.
		/// </summary>
		public const string CheckAvailablePrice = "SM.CheckAvailablePrice";
		public const string CalculatedAvailablePrice = "SM.CalculatedAvailablePrice";
	}
}
