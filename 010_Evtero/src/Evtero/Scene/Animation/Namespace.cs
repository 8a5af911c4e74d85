namespace Evtero.Scene.Animation
{
    // Imported by BRITEVEX.Shared.TotalRewardsSocial.UI.SocialIntroPopup, which uses no type of it.
}
