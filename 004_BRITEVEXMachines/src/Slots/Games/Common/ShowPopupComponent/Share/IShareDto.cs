namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Share
{
    // What a machine popup hands to ShareEvent: the win it shares (JackpotSharingDto, BonusGameSharingDto);
    // SharingComponent turns it into the gift sharing of its kind.
    public interface IShareDto
    {
    }
}
