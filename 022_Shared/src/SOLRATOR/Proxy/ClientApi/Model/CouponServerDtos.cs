/*
 * Coupon response envelope with a typed result, an optional code, and daily collection counters,
 * limits and a collect-all flag.
 */
using System;

namespace BRITEVEX.Shared.API.Model
{

public class CouponServerResponseDto<T>
{

    public T result;

    public Int64? code;

    public Int64 todayCollected;

    public Int64 sendLimit;

    public Int64 collectLimit;

    public Boolean collectAllAvailable;

}


}
