// MiniGame307 imports this namespace (another reels-engine version's name) but uses none of its types; declared for the using directive.
namespace ReelsEngine.API.DynamicStructures
{
}
