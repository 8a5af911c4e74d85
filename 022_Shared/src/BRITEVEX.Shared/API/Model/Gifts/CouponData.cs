/*
 * Immutable pairing of a typed payload with its collect data. Both fields are set once, in the
 * constructor.
 */
using BRITEVEX.Shared.API.Infra;

namespace BRITEVEX.Shared.API.Model.Gifts
{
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
