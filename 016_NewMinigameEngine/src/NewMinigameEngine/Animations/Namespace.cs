// Imported (using NewMinigameEngine.Animations) by MiniGame306's CollectWeaponRound without using any type of it.
namespace NewMinigameEngine.Animations { }
