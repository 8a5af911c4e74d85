/*
 * Wraps a result with a success flag and an error code, and the coupon variant adds daily collect
 * data. The flag is set only by the constructor chosen, and all properties have private setters,
 * so a response never changes after it is built.
 */
namespace BRITEVEX.Shared.API.Infra
{
    public class UniformResponse<T>
    {
        /// <summary>
        /// Failure with no payload: Data keeps the default of T, for example null for a reference
        /// type.
        /// </summary>
        public UniformResponse(long errorCode)
        {
            this.ErrorCode = errorCode;
            this.IsSuccessful = false;
        }

        /// <summary>
        /// Still a failure even though data is given: the payload travels with the error code.
        /// </summary>
        public UniformResponse(T data, long errorCode)
        {
            this.Data = data;
            this.ErrorCode = errorCode;
            this.IsSuccessful = false;
        }

        /// <summary>
        /// The only constructor that marks success. ErrorCode is left at 0.
        /// </summary>
        public UniformResponse(T data)
        {
            this.Data = data;
            this.IsSuccessful = true;
        }

        public T Data { get; private set; }

        public bool IsSuccessful { get; private set; }

        public long ErrorCode { get; private set; }
    }

    public class CouponsUniformResponse<T> : UniformResponse<T>
    {
        public CollectData CollectData;

        /// <summary>
        /// Error-only failure: CollectData stays null, so read it only after checking the result.
        /// </summary>
        public CouponsUniformResponse(long errorCode) : base(errorCode)
        {
        }

        public CouponsUniformResponse(T data, CollectData collectData, long errorCode) : base(data, errorCode)
        {
            this.CollectData = collectData;
        }

        public CouponsUniformResponse(T data, CollectData collectData) : base(data)
        {
            this.CollectData = collectData;
        }
    }

    /// <summary>
    /// Daily counters and limits for coupons; readonly fields set once in the constructor.
    /// </summary>
    public class CollectData
    {
        public readonly long TodayCollected;

        public readonly long SendLimit;

        public readonly long CollectLimit;

        public readonly bool CollectAllAvailable;

        public CollectData(long todayCollected, long sendLimit, long collectLimit, bool collectAllAvailable)
        {
            this.TodayCollected = todayCollected;
            this.SendLimit = sendLimit;
            this.CollectLimit = collectLimit;
            this.CollectAllAvailable = collectAllAvailable;
        }
    }
}
