// MiniGame328's rounds import this namespace (another engine version's name) but use none of its types; declared for the using directive.
namespace Evtero.General
{
}
