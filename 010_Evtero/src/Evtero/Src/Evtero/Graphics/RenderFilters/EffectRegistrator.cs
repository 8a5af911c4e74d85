/*
 * EffectRegistrator groups factories by how many interfaces they serve and picks one for a
 * requested set. CreateEffect reduces the requested types to their interfaces below Effect. It
 * then scans groups from the set's size upward and returns the first factory whose list covers the
 * set, so smaller lists win and registration order breaks ties. ComposeEffect adds one type to an
 * existing effect's interfaces and requests a new effect.
 */
using System;
using System.Collections.Generic;

namespace Evtero.Graphics.RenderFilters
{
	public class EffectRegistrator
	{
		private int _maxInterfacesCount;

		private readonly Dictionary<int, List<EffectCreator>> _effectCollection;

		public EffectRegistrator()
		{
			_effectCollection = new Dictionary<int, List<EffectCreator>>();
		}

		public void RegisterEffect(Func<Type[], Effect> func, params Type[] types)
		{
			List<EffectCreator> creators = null;
			_effectCollection.TryGetValue(types.Length, out creators);
			if (creators == null)
			{
				creators = new List<EffectCreator>();
				_effectCollection[types.Length] = creators;
				// _maxInterfacesCount is the upper bound of the scan in CreateEffect.
				if (_maxInterfacesCount < types.Length)
				{
					_maxInterfacesCount = types.Length;
				}
			}
			creators.Add(new EffectCreator(func, types));
		}

		public Effect CreateEffect(params Type[] types)
		{
			if (types.Length > 0)
			{
				HashSet<Type> interfaces = new HashSet<Type>();
				int i = 0;
				for (int length = types.Length; i < length; i++)
				{
					interfaces.UnionWith(InterfaceHelper.ExcludeBaseInterfaces(typeof(Effect), types[i]));
				}
				int j = interfaces.Count;
				if (j > 0)
				{
					// A list shorter than the request cannot cover it, so the scan starts at the
					// request's own count. A two-interface request checks group 2, then 3, and so
					// on.
					for (; j <= _maxInterfacesCount; j++)
					{
						List<EffectCreator> creators = null;
						_effectCollection.TryGetValue(j, out creators);
						if (creators != null)
						{
							int k = 0;
							for (int count = creators.Count; k < count; k++)
							{
								EffectCreator effectCreator = creators[k];
								if (effectCreator.IsSupersetOf(interfaces))
								{
									Type[] interfaceArray = new Type[interfaces.Count];
									interfaces.CopyTo(interfaceArray);
									return effectCreator.CreateEffect(interfaceArray);
								}
							}
						}
					}
				}
			}
			// Reached for an empty request, an empty reduced set, or when no factory covers the
			// set.
			return null;
		}

		public Effect ComposeEffect(Effect effect, Type type)
		{
			Effect result = null;
			if (type != null)
			{
				if (effect != null)
				{
					// A type the effect already has does no harm, because CreateEffect gathers the
					// types into a set.
					List<Type> interfaces = new List<Type>(effect.GetImplementedInterfaces())
					{
						type
					};
					result = CreateEffect(interfaces.ToArray());
				}
				else
				{
					result = CreateEffect(type);
				}
			}
			return result;
		}
	}
}
