/*
 * Holds a resource's version and minimum app version as strings.
 */
namespace BRITEVEX.RemoteResourcesExtensions
{
	public class ResourceFileDescription
	{
		public string Version;
		public string MinAppVersion;
	}
}
