/*
 * Describes a resource that also names a scene object; equality and hashing combine that name with
 * the resource name, and NewInstance keeps the scene object name under a new resource name.
 */
namespace Evtero.SceneV2.Resource
{
	public class SceneResourceInfo : ResourceInfo
	{
		readonly string _sceneObjectName;

		public SceneResourceInfo(string name, string sceneObjectName) : base(name)
		{
			_sceneObjectName = sceneObjectName;
		}
		
		public override ResourceInfo NewInstance(string name)
		{
			return new SceneResourceInfo(name, _sceneObjectName);
		}

		public string SceneObjectName { get { return _sceneObjectName; } }

		public override int GetHashCode()
		{
			// A null scene object name makes this throw NullReferenceException.
			return _sceneObjectName.GetHashCode() ^ base.GetHashCode();
		}

		public override bool Equals(ResourceInfo other)
		{
			var equal = false;
			// A base ResourceInfo or any other subtype compares unequal.
			var oth = other as SceneResourceInfo;
			if(oth != null)
			{
				equal = string.Equals(_sceneObjectName, oth._sceneObjectName) && base.Equals(other);
			}
			return equal;
		}
	}
}
