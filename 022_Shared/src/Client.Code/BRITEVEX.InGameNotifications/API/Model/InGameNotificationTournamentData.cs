/*
 * Extra notification data holding a single won amount.
 */
namespace BRITEVEX.InGameNotifications.API.Model
{
	public class InGameNotificationTournamentData : InGameNotificationAdditionalDataBase
	{
		public double TournamaniaWonAmount;
	}
}
