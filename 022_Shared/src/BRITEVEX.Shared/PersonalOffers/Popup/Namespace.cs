namespace BRITEVEX.Shared.PersonalOffers.Popup
{
}
