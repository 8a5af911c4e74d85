/*
 * Turns named property values and actions from scene data into effects on a component tree.
 * Property setting runs through the component's PropertyMap and ResourceConverter, either applied
 * at once or captured as a deferred Action. Deferred setters are dispatched by the property type's
 * Type2Int id through a table built once at class initialization. Actions are gathered recursively
 * and merged into one action.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Graphics;

namespace Evtero.SceneV2
{
	public static class BuildersHelper
	{
		/// <summary>
		/// Indexed by Type2Int id; only the fourteen types listed in GetSetterCreatorArray get a
		/// creator, and the other slots stay null.
		/// </summary>
		static private readonly Func<GameComponent, IPropertyHolder, object, Action>[] SetterCreatorsArray = GetSetterCreatorArray ();

		static private Func<GameComponent, IPropertyHolder, object, Action>[] GetSetterCreatorArray()
		{
			int BoolTid = Type2Int.Default.GetId<bool> ();
			int FloatTid = Type2Int.Default.GetId<float> ();
			int StringTid = Type2Int.Default.GetId<string> ();
			int IntTid = Type2Int.Default.GetId<int> ();
			int FSTid = Type2Int.Default.GetId<FastString> ();
			int ColorTid = Type2Int.Default.GetId<Color> ();
			int ColorFTid = Type2Int.Default.GetId<ColorF> ();
			int SizeTid = Type2Int.Default.GetId<Size> ();
			int RectangleTid = Type2Int.Default.GetId<Rectangle> ();
			int Vector2TId = Type2Int.Default.GetId<Vector2D> ();
			int HAlignementTId = Type2Int.Default.GetId<HAlignment> ();
			int VAlignementTId = Type2Int.Default.GetId<VAlignment> ();
			int DimSourceTId = Type2Int.Default.GetId<DimensionSource> ();
			int DimSourceScaleTId = Type2Int.Default.GetId<DimensionSourceScale> ();
			// Sized by LastFreeId at the moment of static initialization, so ids handed out later
			// fall outside the table and are rejected by the length check in CreatePropertySetter.
			Func<GameComponent, IPropertyHolder, object, Action>[] creatorArray =
				new Func<GameComponent, IPropertyHolder, object, Action>[Type2Int.Default.LastFreeId];
			creatorArray[BoolTid] = CreatePropertySetter<bool>;
			creatorArray[FloatTid] = CreatePropertySetter<float>;
			creatorArray[StringTid] = CreatePropertySetter<string>;
			creatorArray[IntTid] = CreatePropertySetter<int>;
			creatorArray[FSTid] = CreatePropertySetter<FastString>;
			creatorArray[ColorTid] = CreatePropertySetter<Color>;
			creatorArray[ColorFTid] = CreatePropertySetter<ColorF>;
			creatorArray[SizeTid] = CreatePropertySetter<Size>;
			creatorArray[RectangleTid] = CreatePropertySetter<Rectangle>;
			creatorArray[Vector2TId] = CreatePropertySetter<Vector2D>;
			creatorArray[HAlignementTId] = CreatePropertySetter<HAlignment>;
			creatorArray[VAlignementTId] = CreatePropertySetter<VAlignment>;
			creatorArray[DimSourceTId] = CreatePropertySetter<DimensionSource>;
			creatorArray[DimSourceScaleTId] = CreatePropertySetter<DimensionSourceScale>;
			return creatorArray;
		}
			
		/// <summary>
		/// Walks the tree depth first, adding a component's own action before those of its
		/// children, so result holds matches in pre-order.
		/// </summary>
		static public void CollectSingleAction(GameComponent sceneObject, FastString actionName, IList<AbstractIntervalAction> result)
		{
			AbstractIntervalAction action;
			if (sceneObject.HaveActions && sceneObject.Actions.TryGetValue(actionName, out action))
				result.Add(action);
			ComplexGameComponent complexObject = sceneObject as ComplexGameComponent;
			if (complexObject != null)
			{
				IReadOnlyList<GameComponent> childs = complexObject.Components.All;
				for (int i =0; i < childs.Count; i++)
				{
					CollectSingleAction (childs [i], actionName, result);
				}
			}
		}

		/// <summary>
		/// Returns null when the name has no holder or its type id is beyond the table; otherwise
		/// the returned Action is not yet applied.
		/// </summary>
		static public Action CreatePropertySetter(GameComponent sceneObject, string name, object value)
		{
			Action creator = null;
			PropertyMap props = sceneObject.PropertyMap;
			IPropertyHolder funcHolder = props.GetPropertyHolder (name);
			if (funcHolder != null)
			{
				int dep_type = funcHolder.PropertyType.TypeId;
				if(dep_type < SetterCreatorsArray.Length)
					creator = SetterCreatorsArray [dep_type].Invoke (sceneObject, funcHolder, value);
			}
			return creator;
		}


		/// <summary>
		/// Conversion runs once here, with the holder's DefaultValue as the fallback; each later
		/// call of the Action sets that same converted value again.
		/// </summary>
		static private Action CreatePropertySetter<T>(GameComponent sceneObject, IPropertyHolder fh, object value)
		{
			IPropertyHolder<T> funcHolder = fh as IPropertyHolder<T>;
			T def = funcHolder.DefaultValue;
			T param = (T)ResourceConverter.Convert (funcHolder.PropertyType, value, def);
			return () => 
			{ 
				funcHolder.Set(sceneObject, param); 
			};
		}

		/// <summary>
		/// Converts and assigns immediately; an unknown name is ignored without error.
		/// </summary>
		static public void SetProperty(GameComponent sceneObject, string name, object value)
		{
			PropertyMap props = sceneObject.PropertyMap;
			IPropertyHolder funcHolder = props.GetPropertyHolder (name);
			if (funcHolder != null)
			{
				object convValue = ResourceConverter.Convert (funcHolder.PropertyType, value, funcHolder.DefaultObject);
				funcHolder.SetObject (sceneObject, convValue);
			}
		}

		/// <summary>
		/// Empty or null input gives null, a single action is returned as is without a wrapper, and
		/// two or more run together in a ParallelAction.
		/// </summary>
		static public AbstractIntervalAction MakeActionFromList(IList<AbstractIntervalAction> actions)
		{
			AbstractIntervalAction action;
			if (actions == null || actions.Count == 0)
				action = null;
			else
				if (actions.Count == 1)
				action = actions[0];
			else
				action = new ParallelAction (actions);
			return action;
		}
	}//BuildersHelper class

}//namespace
