/*
 * Describes a property of a ReflectComponent that can be read and written untyped or, through the
 * generic form, as type U, with a default value.
 */
namespace Evtero
{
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
