namespace Evtero
{
	/// <summary>
	/// A component whose type publishes named properties and methods (its PropertyMap and MethodMap), so that
	/// resources and actions can set and call them by name.
	/// </summary>
	public abstract class ReflectComponent
	{
		private static readonly MethodMap EmptyMethodMap = new MethodMap();

		private PropertyMap _ownPropertyMap;

		public static PropertyMap CreatePropertyMap<T>() where T : ReflectComponent
		{
			return new PropertyMap<T>();
		}

		public static MethodMap CreateMethodMap<T>() where T : ReflectComponent
		{
			return new MethodMap();
		}

		public PropertyMap PropertyMap
		{
			get { return GetPropertyMap(); }
		}

		public MethodMap MethodMap
		{
			get { return GetMethodMap(); }
		}

		/// <summary>
		/// The map of the component's type; a type with properties returns its static map.
		/// </summary>
		protected virtual PropertyMap GetPropertyMap()
		{
			return _ownPropertyMap ?? (_ownPropertyMap = new PropertyMap(GetType()));
		}

		protected virtual MethodMap GetMethodMap()
		{
			return EmptyMethodMap;
		}
	}
}
