/*
 * Manages sticky icon entities on the reel engine. It starts and stops their animations, copies
 * their drawables onto the stopped reel entities, unregisters them, and sequences a
 * transform-then-stick animation. Entities are addressed by reel, line and drawable index.
 * Optional index lists filter sticky entities by drawable index, and a null list means every
 * sticky entity. Any method given no animation name uses the name set in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Entities;
using Evtero.Scene;
using Evtero.TimeEngine;
using ReelsEngine;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.StickyIcons
{
	internal class StickyIconsAnimator
	{
		private readonly ReelEngine _engine;
		private readonly FastString _defaultAanimationName;

		public StickyIconsAnimator(ReelEngine engine, FastString defaultAanimationName = null)
		{
			_engine = engine;
			// This fallback is used by every method when no animation name is passed.
			_defaultAanimationName = defaultAanimationName ?? FastString.Make("");
		}

		public void StickOnAnimation(int reel, int line, int drawableIndex, FastString animationName = null)
		{
			// Reuses the sticky entity at this position and drawable, or creates one. If neither
			// yields an entity, no animation starts.
			var entity = _engine.GetStickyIconEntity(reel, line, drawableIndex) ??
			             _engine.CreateStickyIconEntity(reel, line, drawableIndex);
			
			if (entity != null) _engine.StartAnimation(entity, animationName ?? _defaultAanimationName);
		}

		public void StopAnimation(int reel, int line, int drawableIndex, FastString animationName = null)
		{
			// Unlike StickOnAnimation, this only stops an existing entity and never creates one.
			var entity = _engine.GetStickyIconEntity(reel, line, drawableIndex);
			
			if (entity != null) _engine.StopAnimation(entity, animationName ?? _defaultAanimationName);
		}

		public void StopAllAnimations(List<int> indexes = null, FastString animationName = null)
		{
			// The component slot is looked up so each entity's drawable index can be read to match
			// the filter.
			var drawableIndex = _engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
			var enities = _engine.EntitiesEngine.GetStickyEntities();
			foreach (var entity in enities.Array)
			{
				if (indexes == null || indexes.Contains(entity.Get<int>(drawableIndex)))
				{
					_engine.StopAnimation(entity, animationName ?? _defaultAanimationName);
				}
			}
		}

		/// <summary>
		/// Each matching sticky entity's drawable index is written into the stopped entity at the
		/// same reel and line, so the reel takes on the sticky symbol. Positions with no stopped
		/// entity are skipped.
		/// </summary>
		public void ApplyStickyIcons(List<int> indexes = null)
		{
			var lineIndex = _engine.EntitiesEngine.GetComponentIndex(ComponentNames.LineIndex);
			var reelIndex = _engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
			var drawableIndex = _engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
			var enities = _engine.EntitiesEngine.GetStickyEntities();

			foreach (var entity in enities.Array)
			{
				int entityReelIndex = entity.Get<int>(reelIndex);
				int entityLineIndex = entity.Get<int>(lineIndex);
				int entityDrawableIndex = entity.Get<int>(drawableIndex);

				if (indexes == null || indexes.Contains(entityDrawableIndex))
				{
					var stoppedEntity = _engine.GetStopedEntity(entityReelIndex, entityLineIndex);
					if (stoppedEntity != null)
						stoppedEntity.Set(drawableIndex, entityDrawableIndex);
				}
			}
		}

		public void RemoveAnimations(List<int> indexes = null)
		{
			var drawableIndex = _engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
			var enities = _engine.EntitiesEngine.GetStickyEntities();

			// Matching sticky entities are unregistered without stopping their animations first.
			foreach (var entity in enities.Array)
			{
				int entityDrawableIndex = entity.Get<int>(drawableIndex);

				if (indexes == null || indexes.Contains(entityDrawableIndex))
				{
					entity.Unregister();
				}
			}
		}

		public float GetAnimationDuration(int drawableIndex, FastString animationName = null)
		{
			animationName = animationName ?? _defaultAanimationName;
			// Returns the duration of the named action from the icon model. If the icon or that
			// action is missing, it returns 0.
			var icon = _engine.IconModel.Icon(0, drawableIndex, true);
			if (icon != null && icon.Actions.ContainsKey(animationName))
			{
				return icon.Actions[animationName].Duration;
			}

			return 0;
		}

		/// <summary>
		/// Runs three steps in order. First it stops the replaced drawable's animation and starts
		/// the transform drawable. It then waits the transform animation's duration, which is
		/// measured when this sequence is built, not when it runs. Finally it removes the transform
		/// entity, sticks the sticky drawable and can write it onto the stopped reel entity. For
		/// example, with replaced 5, transform 12 and sticky 13, symbol 12 plays for its length,
		/// and then 13 stays.
		/// </summary>
		public AbstractIntervalAction CreateStickyAnimation(int reel, int line, int transformDrawableIndex, int stickyDrawableIndex,
			int replacedDrawableIndex, FastString animationName = null, bool applyToReel = false)
		{
			return new SeriesAction(
				new FuncIntervalAction(() =>
				{
					StopAnimation(reel, line, replacedDrawableIndex, animationName);
					StickOnAnimation(reel, line, transformDrawableIndex, animationName);
				}),
				new EmptyIntervalAction(GetAnimationDuration(transformDrawableIndex, animationName)),
				new FuncIntervalAction(() =>
				{
					var transformEntity = _engine.GetStickyIconEntity(reel, line, transformDrawableIndex);
					if (transformEntity != null)
					{
						_engine.StopAnimation(transformEntity, animationName ?? _defaultAanimationName);
						// The transform entity is unregistered here, so the sticky drawable below
						// replaces it rather than overlapping it.
						transformEntity.Unregister();
					}

					StickOnAnimation(reel, line, stickyDrawableIndex, animationName);

					// With applyToReel, the stopped reel entity also takes the sticky drawable, as
					// ApplyStickyIcons does for a single position.
					if (applyToReel)
					{
						var stoppedEntity = _engine.GetStopedEntity(reel, line);
						if (stoppedEntity != null)
							stoppedEntity.Set(_engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex), stickyDrawableIndex);
					}
				}));
		}

		/// <summary>
		/// True only when a sticky entity exists for that exact reel, line and drawable index.
		/// </summary>
		public bool CheckAnimations(int reel, int line, int drawableIndex)
		{
			return _engine.GetStickyIconEntity(reel, line, drawableIndex) != null;
		}
	}
}
