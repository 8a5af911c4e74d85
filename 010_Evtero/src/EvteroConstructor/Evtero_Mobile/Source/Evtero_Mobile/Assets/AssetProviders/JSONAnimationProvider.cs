/*
 * Turns a JSON dictionary into an array of Animation resources. GetAnimationResource deserializes
 * the dictionary into an array of descriptions whose element type TypeToDeserialize picks, and
 * copies each description's name, iterations and loop time. It then walks every field of the
 * description by reflection. Each non-null field value goes through DescriptionToResource, which
 * looks up its exact runtime type in funcDict (filled by the constructor) and calls the matching
 * converter. Converted values are stored in the animation's Animations under the field's name.
 */
using System;
using System.Collections.Generic;
using Evtero.JSON;
using Evtero.Scene.Resource;
using System.Reflection;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Evtero.Content
{
	using Animation = Evtero.Scene.Resource.Animation;
	/*обработчик json словаря, отвечающий за генерацию анимаций 
	из готового типа AnimationDescription*/
	public class JSONAnimationProvider : IAnimationProvider
	{
		/// <summary>
		/// The JSON dictionary passed in; it is only read, in GetAnimationResource.
		/// </summary>
		private Dictionary<string,object> dictionary;
		//помогает в переводе дескрипшенов в ресурсные типы
		private Dictionary<Type, Func<object, object>> funcDict;

		/// <summary>
		/// Registers one converter per supported description type. The keys are exact types, so a
		/// subclass of a registered description finds no converter.
		/// </summary>
		public JSONAnimationProvider (Dictionary<string,object> dict)
		{
			dictionary = dict;
			funcDict = new Dictionary<Type, Func<object, object>> ();

			funcDict.Add (typeof(InterpolationDescription<Vector2DDescription>), ToVector2DInterpolation);
			funcDict.Add (typeof(InterpolationDescription<SizeDescription>), ToSizeInterpolation);
			funcDict.Add (typeof(InterpolationDescription<ColorDescription>), ToColorInterpolation);
			funcDict.Add (typeof(InterpolationDescription<float>), ToFloatInterpolation);
			funcDict.Add (typeof(InterpolationDescription<int>), ToIntInterpolation);
			funcDict.Add (typeof(InterpolationDescription<bool>), ToBoolInterpolation);
			funcDict.Add (typeof(ParticleAnimationDescription), ToParticleAnimation);
			funcDict.Add (typeof(VideoAnimationDescription), ToVideoAnimation);
		}

		/// <summary>
		/// Returns null when the argument is not a VideoAnimationDescription; only Time is carried
		/// over.
		/// </summary>
		protected object ToVideoAnimation(object desription)
		{
			VideoAnimation vAnim = null;

			var vAnimDesr = desription as VideoAnimationDescription;

			if (vAnimDesr != null) {
				vAnim = new VideoAnimation ();
				vAnim.Time = vAnimDesr.Time;
			}

			return vAnim;
		}

		/// <summary>
		/// Same pattern as ToVideoAnimation, but Duration is copied as well as Time; any other
		/// argument type gives null.
		/// </summary>
		protected object ToParticleAnimation(object desription)
		{
			ParticleAnimation pAnim = null;

			var pAnimDesr = desription as ParticleAnimationDescription;

			if (pAnimDesr != null) {
				pAnim = new ParticleAnimation ();
				pAnim.Time = pAnimDesr.Time;
				pAnim.Duration = pAnimDesr.Duration;
			}

			return pAnim;
		}

		/// <summary>
		/// Each interpolation converter follows one pattern: cast, return null on a mismatch,
		/// otherwise create an empty Interpolation of the value type and fill it through
		/// GetFromDescription. The null lets GetAnimationResource drop the field.
		/// </summary>
		protected object ToVector2DInterpolation(object interpolationDesription)
		{
			Interpolation<Vector2D> interp = null;

			InterpolationDescription<Vector2DDescription> interpolDesr = interpolationDesription as InterpolationDescription<Vector2DDescription>;

			if (interpolDesr != null) {
				interp = new Interpolation<Vector2D> ();

				interp.GetFromDescription (interpolDesr);
			}

			return interp;
		}

		protected object ToSizeInterpolation(object interpolationDesription)
		{
			Interpolation<Size> interp = null;

			InterpolationDescription<SizeDescription> interpolDesr = interpolationDesription as InterpolationDescription<SizeDescription>;

			if (interpolDesr != null) {
				interp = new Interpolation<Size> ();

				interp.GetFromDescription (interpolDesr);
			}

			return interp;
		}

		protected object ToColorInterpolation(object interpolationDesription)
		{
			Interpolation<Color> interp = null;

			InterpolationDescription<ColorDescription> interpolDesr = interpolationDesription as InterpolationDescription<ColorDescription>;

			if (interpolDesr != null) {
				interp = new Interpolation<Color> ();

				interp.GetFromDescription (interpolDesr);
			}

			return interp;
		}

		protected object ToFloatInterpolation(object interpolationDesription)
		{
			Interpolation<float> interp = null;

			InterpolationDescription<float> interpolDesr = interpolationDesription as InterpolationDescription<float>;

			if (interpolDesr != null) {
				interp = new Interpolation<float> ();

				interp.GetFromDescription (interpolDesr);
			}

			return interp;
		}

		protected object ToIntInterpolation(object interpolationDesription)
		{
			Interpolation<int> interp = null;

			InterpolationDescription<int> interpolDesr = interpolationDesription as InterpolationDescription<int>;

			if (interpolDesr != null) {
				interp = new Interpolation<int> ();

				interp.GetFromDescription (interpolDesr);
			}

			return interp;
		}

		protected object ToBoolInterpolation(object interpolationDesription)
		{
			Interpolation<bool> interp = null;

			InterpolationDescription<bool> interpolDesr = interpolationDesription as InterpolationDescription<bool>;

			if (interpolDesr != null) {
				interp = new Interpolation<bool> ();

				interp.GetFromDescription (interpolDesr);
			}

			return interp;
		}

		/// <summary>
		/// Метод переводит дескрипшен в соответствующий рантайму объект
		/// </summary>
		/// <returns>Ресурс соответствующий дескрипшену</returns>
		/// <param name="description">Десрипшен</param>
		protected virtual object DescriptionToResource(object description)
		{
			// Stays null for any value whose exact type has no entry, such as plain numbers or
			// strings. The description must not be null, since GetType is called on it.
			object resource = null;
			Func<object,object> func;

			funcDict.TryGetValue (description.GetType(),out func);

			if (func != null)
				resource = func (description);
			
			return resource;
		}

		/// <summary>
		/// Метод определяет какого типа должен быть результат десериализации
		/// </summary>
		/// <returns>Тип.</returns>
		protected virtual Type TypeToDeserialize()
		{
			return typeof(AnimationDescription);
		}



		#region IAnimationProvider implementation
		/// <summary>
		/// Метод создает массив анимаций, пригодных для использования 
		/// </summary>
		/// <returns>Массив анимаций.</returns>
		public Animation[] GetAnimationResource ()
		{
			/*такое извращение, благодаря тому, что не знаем конкретный тип объекта*/
			object arrParam = Array.CreateInstance (TypeToDeserialize (), 0);

			// The zero-length array serves only to obtain the array type, for example
			// AnimationDescription[], so the deserializer produces an array of descriptions. The
			// object[] cast relies on arrays of reference types converting to object[].
			var deserializer = new JsonDeserializer (arrParam.GetType ());	
			var descriptionArray = (object[])deserializer.Deserialize (dictionary);

			// One Animation per description, in the same order.
			var animations = new Animation[descriptionArray.Length];

			for(int i = 0, len = descriptionArray.Length; i < len; i ++)
			{
				/*десериализуем анимацию*/
				var animationDescription  = descriptionArray [i] as AnimationDescription;
				//создаем объект анимационного ресурса
				animations [i] = new Animation ();
				//ставим параметры ресурса из дескрипшена
				animations [i].Name = animationDescription.Name;
				animations [i].Iterations = animationDescription.Iterations;
				animations [i].LoopTime = animationDescription.LoopTime;
				/*достонство такого подхода, 
				что в дальнейшем можно будет добавить дополнительные эффекты для анимации*/
				var ftype = animationDescription.GetType ().GetRuntimeFields ().ToArray();

				// j holds the field count and k the index. Fields whose values have no converter
				// are skipped silently. Example: a field alpha of type
				// InterpolationDescription<float> adds an entry alpha that maps to an
				// Interpolation<float>.
				for(int j = ftype.Length, k = 0; k < j; k ++)
				{
					FieldInfo fi = ftype[k];

					var val = fi.GetValue (animationDescription);

					if (val != null) 
					{
						var resVal = DescriptionToResource (val);

						if (resVal != null)
							animations [i].Animations.Add (fi.Name, resVal);
					}
				}
			}



			return animations;
		}
		#endregion
	}
}
