/*
 * Empty base type for extra data attached to an in-game notification model.
 */
namespace BRITEVEX.InGameNotifications.API.Model
{
	public class InGameNotificationAdditionalDataBase
	{
	}
}
