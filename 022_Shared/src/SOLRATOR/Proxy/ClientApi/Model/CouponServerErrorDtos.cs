/*
 * Coupon error response that holds only an optional numeric code.
 */
using System;

namespace BRITEVEX.Shared.API.Model
{

public class CouponServerErrorResponseDto
{

    public Int64? code;

}


}
