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
			List<EffectCreator> value = null;
			_effectCollection.TryGetValue(types.Length, out value);
			if (value == null)
			{
				value = new List<EffectCreator>();
				_effectCollection[types.Length] = value;
				if (_maxInterfacesCount < types.Length)
				{
					_maxInterfacesCount = types.Length;
				}
			}
			value.Add(new EffectCreator(func, types));
		}

		public Effect CreateEffect(params Type[] types)
		{
			if (types.Length > 0)
			{
				HashSet<Type> hashSet = new HashSet<Type>();
				int i = 0;
				for (int length = types.Length; i < length; i++)
				{
					hashSet.UnionWith(InterfaceHelper.ExcludeBaseInterfaces(typeof(Effect), types[i]));
				}
				int j = hashSet.Count;
				if (j > 0)
				{
					for (; j <= _maxInterfacesCount; j++)
					{
						List<EffectCreator> value = null;
						_effectCollection.TryGetValue(j, out value);
						if (value != null)
						{
							int k = 0;
							for (int count = value.Count; k < count; k++)
							{
								EffectCreator effectCreator = value[k];
								if (effectCreator.IsSupersetOf(hashSet))
								{
									Type[] array = new Type[hashSet.Count];
									hashSet.CopyTo(array);
									return effectCreator.CreateEffect(array);
								}
							}
						}
					}
				}
			}
			return null;
		}

		public Effect ComposeEffect(Effect effect, Type type)
		{
			Effect result = null;
			if (type != null)
			{
				if (effect != null)
				{
					List<Type> list = new List<Type>(effect.GetImplementedInterfaces())
					{
						type
					};
					result = CreateEffect(list.ToArray());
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
