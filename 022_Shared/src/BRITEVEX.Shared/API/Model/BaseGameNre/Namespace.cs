// MiniGame330's rounds and converters import this namespace (another version's name of GameNRE, which they import too) but use none of its types; declared for the using directive.
namespace BRITEVEX.Shared.API.Model.BaseGameNre
{
}
