namespace Evtero
{
	/// <summary>
	/// A named property of a component type, read and written by reflection maps (scene resources, actions).
	/// </summary>
	public interface IPropertyHolder
	{
		PropertyType PropertyType { get; }

		object DefaultObject { get; }

		void SetObject(ReflectComponent instance, object value);

		object GetObject(ReflectComponent instance);
	}

	public interface IPropertyHolder<U> : IPropertyHolder
	{
		U DefaultValue { get; }

		void Set(ReflectComponent instance, U value);

		U Get(ReflectComponent instance);
	}
}
