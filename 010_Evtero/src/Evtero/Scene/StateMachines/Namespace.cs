namespace Evtero.Scene.StateMachines
{
    // Imported by BRITEVEX.Shared.TotalRewardsSocial.UI.CoinsCollectedTRSPopup, which uses no type of it.
}
