/*
 * Coupon-creation requests share their session, user and coupon-type fields through an abstract
 * base. The two concrete requests differ only in their fixed command name and in whether they
 * carry a receiver string.
 */
using BRITEVEX.Shared.API.Infra;
namespace BRITEVEX.Shared.API.Model.Gifts
{
    public abstract class CreateGiftRequestBase : AuthenticatedRequestBase
    {
        public string sessionId;
        public Server.Model.ClientType client_type_id;
        public string version;
        public string userSnId;
        public string userFirstName;
        public string userLastName;
        public CouponType couponTypeId;
        public bool isSharing;
    }

    public class CreateAndSendGiftRequest : CreateGiftRequestBase
    {
        public string recieversCSL;

        public readonly string cmd = "createAndSendCoupon.do";
    }

    public class CreateGiftRequest : CreateGiftRequestBase
    {
        public readonly string cmd = "createCoupon.do";
    }
}
