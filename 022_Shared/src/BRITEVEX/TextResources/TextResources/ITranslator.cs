/*
 * Declares one lookup that maps a string key to a string.
 */
namespace BRITEVEX.TextResources
{
	public interface ITranslator
	{
		string GetString(string key);
	}
}
