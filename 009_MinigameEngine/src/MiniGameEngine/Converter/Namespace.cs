// MiniGame19 imports this namespace (another engine version's name) but uses none of its types (its converters stand in MiniGame19); declared for the using directive.
namespace MiniGameEngine.Converter
{
}
