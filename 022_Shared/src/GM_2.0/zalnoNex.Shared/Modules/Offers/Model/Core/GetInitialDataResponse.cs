/*
 * Response holding the user's offers, under the field name userInitalData.
 */
namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public class GetInitialDataResponse
    {
        public UserOffer[] userInitalData;
    }
}
