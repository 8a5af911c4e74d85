// Imported by the arena's TopPanelController, which takes no type from it (its BuyPersonalOfferController is the one
// of BRITEVEX.Shared.PersonalOffers.Controller); declared for the using directive.
namespace BRITEVEX.Shared.PersonalOffers.Popup
{
}
