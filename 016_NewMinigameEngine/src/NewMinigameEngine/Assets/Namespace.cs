// MiniGame36/Rounds/StartPopup.pcltoclr.cs imports this namespace but uses none of its types; declared for the using directive.
namespace NewMinigameEngine.Assets
{
}
