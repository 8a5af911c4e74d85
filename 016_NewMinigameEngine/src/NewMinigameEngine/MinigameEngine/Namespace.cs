// Scripts/Items/DollarItem.cs imports this namespace but uses none of its types; declared for the using directive.
namespace NewMinigameEngine.MinigameEngine
{
}
