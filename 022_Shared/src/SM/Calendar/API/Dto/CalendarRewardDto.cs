/*
 * Two public fields; info is typed object, so it accepts any value.
 */
namespace SM.Calendar.API.Dto
{
    public class CalendarRewardDto
    {
        public string rewardType;
        public object info;
    }
}
