// MiniGame274/Rounds/StartPopup.cs imports this namespace but uses none of its types; declared for the using directive.
namespace NewMinigameEngine.Models
{
}
