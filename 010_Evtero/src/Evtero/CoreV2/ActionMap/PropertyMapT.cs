/*
 * Lets a property map take its Type from the generic argument T.
 */
namespace Evtero
{	
	internal class PropertyMap<T> : PropertyMap
	{
		internal PropertyMap() : base(typeof(T)) {}
	}
}
