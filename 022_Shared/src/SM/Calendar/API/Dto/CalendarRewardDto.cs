namespace SM.Calendar.API.Dto
{
    // A reward the calendar hands out when it closes (event "SM.CalendarClosed"): its type ("GOODS", ...) and the
    // server's JSON describing it (skuId, skuData, historyInfo).
    public class CalendarRewardDto
    {
        public string rewardType;
        public object info;
    }
}
