/// <summary>
/// Names a resource, optionally with its type, plus a caching flag that starts true and can only be
/// switched off; equality and hashing use the name alone, so Type and the flag are ignored, and a
/// null name or a null other makes them throw NullReferenceException.
/// </summary>
public class ResourceInfo : System.IEquatable<ResourceInfo>
{
	readonly string _name;
	private bool _cachingAllowed;
	
	public ResourceInfo(string name) { _cachingAllowed = true; _name = name; }

	public ResourceInfo(System.Type type, string name) : this(name) { Type = type; }

	public System.Type Type { get; private set; }
	
	public virtual ResourceInfo NewInstance(string name)
	{
		return new ResourceInfo(name);
	}

	public bool CachingAllowed{ get { return _cachingAllowed; } }
	public string Name { get { return _name; } }
	
	public void DisableCaching()
	{
		_cachingAllowed = false;
	}

	public override int GetHashCode()
	{
		return _name.GetHashCode();
	}
	
	public virtual bool Equals(ResourceInfo other)
	{
		return string.Equals(_name, other._name);
	}
}
