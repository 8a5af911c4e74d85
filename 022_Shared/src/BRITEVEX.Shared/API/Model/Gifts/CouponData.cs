using BRITEVEX.Shared.API.Infra;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    // The user's coupons with the day's collect counters (as in the first commit's Generated/Requests.cs, which stays out).
    public class CouponData<T>
    {
        public readonly T Data;
        public readonly CollectData CollectData;

        public CouponData(T data, CollectData collectData)
        {
            Data = data;
            CollectData = collectData;
        }
    }
}
