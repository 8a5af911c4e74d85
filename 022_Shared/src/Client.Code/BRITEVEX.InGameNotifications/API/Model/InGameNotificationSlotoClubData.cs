/*
 * Extra notification data with title and description text, previous, current and total points, and
 * a bonus flag.
 */
namespace BRITEVEX.InGameNotifications.API.Model
{
	public class InGameNotificationSlotoClubData : InGameNotificationAdditionalDataBase
	{
		public string TitleText;
		public string DescriptionText;
		public int PrevPointsAmount;
		public int CurrentPointsAmount;
		public int TotalPointsAmount;
		public bool IsBonusMode;
	}
}
