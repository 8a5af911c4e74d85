/*
 * Draws, for each reel, a snapshot icon in an extra row at FakeLineIndex, using drawable ids from
 * an IDrawableSnapshot. Two per-reel bit masks drive it. The show mask is set when a reel stops or
 * changes direction, and the fake mask is set once that reel's icon has been loaded. Each Update,
 * every reel with its show bit set loads its icon once and then positions it. A stopped reel puts
 * the icon at the fixed fake-row position. A moving reel puts it one symbol height below the
 * entity in row FakeLineIndex - 1. Once the icon's Y is no longer below the reel's threshold, both
 * bits are cleared and the reel is reset. Otherwise the icon is added to
 * IconRenderObject.DrawableIcons.
 */
using System;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using SM.ReelsEngine;
using ReelsEngine;
using ReelsEngine.Components;
using Entity = Evtero.Entities.Entity;

namespace BRITEVEX.Machines.Slots.Games.Common.BottomLineSnapshot
{
	public class BottomLineRenderSystem : AbstractBottomLineSystem
	{
		/// <summary>
		/// LineCount minus AdditionalLines. Example: 4 lines with 1 additional line gives 3.
		/// </summary>
		protected readonly int FakeLineIndex;

		private readonly IDrawableSnapshot _drawableSource;

		private readonly Index _drawIndex;
		private readonly Index _reelIndex;
		private readonly Index _lineIndex;
		private readonly Index _posIndex;

		private readonly Filter _filter;

		private readonly IArrayHolder<Entity> _entities;

		private Vector2D[] _fakeLinePosition;
		private double[] _maxFakeYPosition;
		private IconsInfo[] _snapshot;
		private Entity[] _sourceLine;

		/// <summary>
		/// One bit per reel (1 &lt;&lt; reel) in an int, so only reels 0 to 31 can be tracked.
		/// </summary>
		private int _fakeIconMask;
		private int _showIconMask;

		/// <summary>
		/// offsetRatio is checked before anything else; a value outside [0.3, 0.8] throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public BottomLineRenderSystem(ReelEngine reelEngine, IDrawableSnapshot drawableSource, double offsetRatio = 0.6) : base(reelEngine)
		{
			VerifyRatio(offsetRatio);
            
			_drawableSource = drawableSource;

			FakeLineIndex = _reelEngine.InternalConfig.LineCount - _reelEngine.InternalConfig.AdditionalLines;

			_fakeIconMask = 0;
			_showIconMask = 0;

			_drawIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
			_posIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
			_reelIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
			_lineIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.PositionInReel);

			// Selects entities that have all four components: drawable index, position, reel index
			// and position in reel.
			_filter = _reelEngine.EntitiesEngine.GetFilterByIndex(_drawIndex, _posIndex, _reelIndex, _lineIndex);
			_entities = _reelEngine.EntitiesEngine.GetEntities(_filter);

			CreateCollections(offsetRatio);
		}

		public override void Update(GameTime time)
		{
			UpdateDrawableIcons();
		}

		/// <summary>
		/// Offset.Y is not used. Example: SymbolSize (100, 80), Offset.X 10, reel 2 and
		/// FakeLineIndex 3 give (ceil(210), 240) = (210, 240).
		/// </summary>
		protected virtual Vector2D CalculateFakePosition(int reel)
		{
			var config = _reelEngine.InternalConfig;

			return new Vector2D((float)Math.Ceiling(reel * config.SymbolSize.X + config.Offset.X), FakeLineIndex * config.SymbolSize.Y);
		}

		private void CreateCollections(double offsetRatio)
		{
			var reelCount = _reelEngine.InternalConfig.ReelCount;

			_snapshot = new IconsInfo[reelCount];
			_fakeLinePosition = new Vector2D[reelCount];
			_maxFakeYPosition = new double[reelCount];
			_sourceLine = new Entity[reelCount];

			for (var reel = 0; reel < reelCount; reel++)
			{
				_fakeLinePosition[reel] = CalculateFakePosition(reel);
				// Hide threshold: the fake row's Y plus offsetRatio of a symbol height. Example:
				// 240 + 80 * 0.6 = 288.
				_maxFakeYPosition[reel] = _fakeLinePosition[reel].Y + _reelEngine.InternalConfig.SymbolSize.Y * offsetRatio;
			}
		}

		private static void VerifyRatio(double offsetRatio)
		{
			if (0.3 > offsetRatio || offsetRatio > 0.8)
				throw new ArgumentOutOfRangeException(nameof(offsetRatio), $"OffsetRatio has wrong value: {offsetRatio}, it must be in range [{0.3} - {0.8}]");
		}

		private void UpdateDrawableIcons()
		{
			var reelCount = _reelEngine.InternalConfig.ReelCount;

			for (var reel = 0; reel < reelCount; reel++)
			{
				// Reels whose show bit is clear are neither positioned nor drawn.
				if (!IsShowBottomIcon(reel))
					continue;

				UpdateSnapshotIcon(reel);

				if (!UpdateIconPosition(reel))
				{
					StopShowIcon(reel);
					continue;
				}

				_reelEngine.IconRenderObject.DrawableIcons.Add(_snapshot[reel]);
			}
		}

		private void UpdateSnapshotIcon(int reel)
		{
			// The id is read only once per show cycle, so later changes in the source are not
			// picked up unless ForciblyUpdateSnapshotIcon is called.
			if (IsFakeIconWasApply(reel))
				return;

			SetSnapshotIcon(reel, _drawableSource.GetDrawableId(reel));
			SetMaskValue(ref _fakeIconMask, reel);
		}

		private bool UpdateIconPosition(int reel)
		{
			// The ref writes the new position straight into the array element.
			ref var fakeIcon = ref _snapshot[reel];

			// A stopped reel sits exactly at the fake-row Y, which stays below the threshold
			// whenever SymbolSize.Y is positive, so its icon keeps being drawn.
			fakeIcon.Position = IsReelStoped(reel) ? (Vector2D)_fakeLinePosition[reel] : CalculateIconPosition(reel);

			return _snapshot[reel].Position.Y < _maxFakeYPosition[reel];
		}

		private Vector2D CalculateIconPosition(int reel)
		{
			var position = _fakeLinePosition[reel];

			// Uses the cached entity or searches for one. If none is found, the icon falls back to
			// the fixed fake-row position.
			if (_sourceLine[reel] != null || UpdateSourceLine(reel))
			{
				var line = _sourceLine[reel];

				if (line != null)
				{
					var currentPosition = line.Get<Vector2D>(_posIndex);
					position = new Vector2D(currentPosition.X, currentPosition.Y + _reelEngine.InternalConfig.SymbolSize.Y);
				}
			}

			return position;
		}

		/// <summary>
		/// Linear scan that caches the first entity on this reel at row FakeLineIndex - 1; the
		/// cache is cleared only by StopShowIcon.
		/// </summary>
		private bool UpdateSourceLine(int reel)
		{
			var entities = _entities.Array;
			var index = FakeLineIndex - 1;

			foreach (var e in entities)
			{
				if (e.Get<int>(_reelIndex) != reel || e.Get<int>(_lineIndex) != index)
					continue;

				_sourceLine[reel] = e;

				return true;
			}

			return false;
		}

		private void ResetSnapshotIcon(int reel)
		{
			// -1 serves as the id for "no icon".
			SetSnapshotIcon(reel, -1);
		}

		private void ResetSourceLine(int reel)
		{
			_sourceLine[reel] = null;
		}

		private void SetSnapshotIcon(int reel, int drawId)
		{
			_snapshot[reel].Id = drawId;
			_snapshot[reel].Icon = GetIcon(reel, drawId);
		}

		private Evtero.Scene.V3.AbstractNode GetIcon(int reel, int drawId)
		{
			return Evtero.Scene.V3.SceneObjectNode.AsNode(_reelEngine.IconModel.Icon(reel, drawId, false));
		}

		protected bool IsFakeIconWasApply(int reel)
		{
			var reelBit = 1 << reel;

			return (_fakeIconMask & reelBit) == reelBit;
		}

		private bool IsShowBottomIcon(int reel)
		{
			var reelBit = 1 << reel;

			return (_showIconMask & reelBit) == reelBit;
		}

		/// <summary>
		/// Clears both bits, the id and the cached entity, so the next show cycle starts fresh.
		/// </summary>
		private void StopShowIcon(int reel)
		{
			RemoveMaskValue(ref _showIconMask, reel);
			RemoveMaskValue(ref _fakeIconMask, reel);
			ResetSnapshotIcon(reel);
			ResetSourceLine(reel);
		}

		/// <summary>
		/// Reel stop and direction change both set the show bit; they differ only in the base
		/// handler they call.
		/// </summary>
		public override void OnReelStoped(int reel)
		{
			base.OnReelStoped(reel);

			SetMaskValue(ref _showIconMask, reel);
		}

		public override void OnReelDirectionChange(int reel)
		{
			base.OnReelDirectionChange(reel);

			SetMaskValue(ref _showIconMask, reel);
		}

		/// <summary>
		/// Reloads the id even when it was already applied, without touching the show mask.
		/// </summary>
		public void ForciblyUpdateSnapshotIcon(int reel)
		{
			SetSnapshotIcon(reel, _drawableSource.GetDrawableId(reel));
			SetMaskValue(ref _fakeIconMask, reel);
		}
	}
}
