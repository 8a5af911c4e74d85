/*
 * Gives up to three plain models and three effect models fixed slots indexed by the enums, with
 * one bit mask per array recording which slots are filled. The getters return null for an unset
 * slot or for a model of another type. Clear empties slots only by zeroing the masks and leaves
 * the references in the arrays. ApplyEffectParams walks the filled effect slots in index order.
 */
using Evtero.Collections;
using Evtero.Graphics;
using Evtero.Flash.Core;
using Evtero.Scene;

namespace Evtero.Scene
{
	public class ModelCollection : ICopyable<ModelCollection>
	{
		public enum Model
		{
			SoundModel = 0,
			ReferenceModel = 1,
			UserModel = 2,
			/// <summary>
			/// MaxCount equals the array length and is not a slot itself.
			/// </summary>
			MaxCount = 3
		}

		public enum EffectModel
		{
			MaskModel = 0,
			TextureModel = 1,
			UserModel = 2,
			MaxCount = 3
		}

		private readonly IEffectModel[] _effectModels;

		/// <summary>
		/// Bit n set means slot n is filled; for example, 0b101 means the MaskModel and UserModel
		/// slots.
		/// </summary>
		private byte _effectModelsMask;

		private IModel[] models;

		private byte modelsMask;

		public ModelCollection()
		{
			_effectModels = new IEffectModel[3];
			_effectModelsMask = 0;
			models = new IModel[3];
			modelsMask = 0;
		}

		public void SetModel(Model name, IModel model)
		{
			models[(int)name] = model;
			modelsMask |= (byte)(1 << (int)name);
		}

		public T GetModel<T>(Model name) where T : class, IModel
		{
			IModel result = null;
			int bit = 1 << (int)name;
			if ((modelsMask & bit) != 0)
			{
				result = models[(int)name];
			}
			// The as cast makes a model of another type yield null rather than throw.
			return result as T;
		}

		public void SetEffectModel(EffectModel name, IEffectModel model)
		{
			_effectModels[(int)name] = model;
			_effectModelsMask |= (byte)(1 << (int)name);
		}

		public T GetEffectModel<T>(EffectModel name) where T : class, IEffectModel
		{
			IEffectModel result = null;
			int bit = 1 << (int)name;
			if ((_effectModelsMask & bit) != 0)
			{
				result = _effectModels[(int)name];
			}
			return result as T;
		}

		public void Clear()
		{
			_effectModelsMask = 0;
			modelsMask = 0;
		}

		public void ApplyEffectParams(Effect effect)
		{
			int index = 0;
			// The loop stops as soon as no bits remain, so slots above the highest set bit are
			// never visited. For mask 0b011, slot 0 is applied, then slot 1.
			for (int mask = _effectModelsMask; mask != 0; mask >>= 1)
			{
				if ((mask & 1) != 0)
				{
					_effectModels[index].ApplyParams(effect);
				}
				index++;
			}
		}

		/// <summary>
		/// A null source leaves this collection unchanged. Filled slots in the source are copied by
		/// reference and their bits are ORed into this mask, so callers clear first, as
		/// MaskSceneObject does.
		/// </summary>
		public void CopyFrom(ModelCollection obj)
		{
			if (obj != null)
			{
				int index = 0;
				for (int mask = obj.modelsMask; mask != 0; mask >>= 1)
				{
					if ((mask & 1) != 0)
					{
						models[index] = obj.models[index];
						modelsMask = (byte)(modelsMask | (1 << index));
					}
					else
					{
						models[index] = null;
					}
					index++;
				}
				index = 0;
				for (int mask = obj._effectModelsMask; mask != 0; mask >>= 1)
				{
					if ((mask & 1) != 0)
					{
						_effectModels[index] = obj._effectModels[index];
						_effectModelsMask = (byte)(_effectModelsMask | (1 << index));
					}
					else
					{
						_effectModels[index] = null;
					}
					index++;
				}
			}
		}
	}
}
