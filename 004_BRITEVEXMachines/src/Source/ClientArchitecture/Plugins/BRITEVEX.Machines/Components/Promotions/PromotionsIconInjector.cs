/*
 * Rewrites one or more sets of reel strips in place, adding copies of an icon at random places or
 * lengthening runs of it. The constructor keeps the non-null reel sets and a shared Random, and
 * every public call walks all of those sets. Inject places an icon quantity times per reel. Each
 * placement scans forward from a random start for the first cell, or block of length cells, that
 * passes the ReelsProbe checks. Stretch grows each existing occurrence of an icon into a run of
 * random length, wrapping past the end of the strip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions
{
	public struct PromotionsIconInjector
	{
		private readonly Random _random;
		/// <summary>
		/// Each element is a set of reels, and each reel is an int array that is changed in place,
		/// so callers see the edits in their own arrays.
		/// </summary>
		private readonly List<int[][]> _spinedReels;

		public PromotionsIconInjector(Random random, params int[][][] reelsData)
		{
			_random = random;
			_spinedReels = new List<int[][]>(reelsData.Length);
			foreach (var spinedReel in reelsData)
			{
				if (spinedReel != null)
					_spinedReels.Add(spinedReel);
			}
		}

		public void Stretch(int icon, int maxLength, int minLenght = 2)
		{
			foreach (var spinedReel in _spinedReels)
			{
				foreach (var reel in spinedReel)
				{
					// Indexes come from a copy of the reel taken before any writes to this reel,
					// so cells filled by a stretch never start a new stretch.
					foreach (var index in ReelsProbe.GetOccurenceIndexes(reel.ToList(), icon))
					{
						// Random.Next excludes its upper bound, so the run length falls in
						// minLenght..maxLength. i starts at 1 because the occurrence itself is the
						// first cell. Example: a length of 3 at index 9 of a 10-cell reel writes
						// cells 0 and 1.
						for (int occurenceLength = _random.Next(minLenght, maxLength + 1), i = 1;
							i < occurenceLength;
							i++
						)
						{
							reel[(index + i) % reel.Length] = icon;
						}
					}
				}
			}
		}

		public void Inject(int icon, int quantity = 1, int length = 1, List<int> reelsToInject = null, int minDistToSpecIcons = 0,
			List<int> specIconsToAvoid = null)
		{
			for (var index = 0; index < quantity; index++)
			{
				InjectIcon(icon, length, reelsToInject, minDistToSpecIcons, specIconsToAvoid);
			}
		}

		private void InjectIcon(int icon, int length, List<int> reelsToInjectIds, int minDistToSpecIcons, IReadOnlyList<int> specIconsToAvoid)
		{
			foreach (var spinedReel in _spinedReels)
			{
				if (reelsToInjectIds != null)
				{
					foreach (var reelToInjectId in reelsToInjectIds)
					{
						// A listed id selects spinedReel[id]. Each listed reel gets one placement
						// per call, and so does every reel when no list is given.
						Inject(spinedReel[reelToInjectId], icon, _random.Next(spinedReel[reelToInjectId].Length), length, minDistToSpecIcons,
							specIconsToAvoid);
					}
				}
				else
				{
					foreach (var reel in spinedReel)
					{
						Inject(reel, icon, _random.Next(reel.Length), length, minDistToSpecIcons, specIconsToAvoid);
					}
				}
			}
		}

		private static void Inject(int[] reel, int icon, int offset, int length, int minDistToSpecIcons,
			IReadOnlyList<int> specIconsToAvoid)
		{
			if (reel == null)
				return;
			// Random.Next never returns a negative value, so offset is 0 here and becomes
			// reel.Length, which the later modulo maps back to 0; a negative offset such as -3 on
			// 10 cells would become 7.
			if (offset < 1)
				offset = reel.Length + offset % reel.Length;

			if (length > 1)
				InjectStack(reel, icon, offset, length);
			else
				InjectSingle(reel, icon, offset, minDistToSpecIcons, specIconsToAvoid);
		}

		private static void InjectSingle(int[] reel, int icon, int offset, int minDistToSpecIcons,
			IReadOnlyList<int> specIconsToAvoid)
		{
			// The scan covers at most one full turn from offset; if no cell qualifies, the reel is
			// left unchanged.
			for (var i = 0; i < reel.Length; ++i)
			{
				var index = (offset + i) % reel.Length;
				if (reel[index] != icon
				    && ReelsProbe.IsSingleIcon(reel, index)
				    && !ReelsProbe.DoesHaveIconsInRange(reel, index, minDistToSpecIcons, specIconsToAvoid))
				{
					reel[index] = icon;
					break;
				}
			}
		}

		private static void InjectStack(int[] reel, int icon, int offset, int length)
		{
			for (var i = 0; i < reel.Length; ++i)
			{
				var index = (offset + i) % reel.Length;
				// The first start whose length cells, wrapping, all pass IsSingleIcon is used;
				// unlike a single placement, this does not check the target icon or the icons to
				// avoid.
				if (IsSatisfyStack(reel, index, length))
				{
					for (var j = 0; j < length; ++j)
					{
						reel[(index + j) % reel.Length] = icon;
					}
					break;
				}
			}
		}

		private static bool IsSatisfyStack(int[] reel, int index, int length)
		{
			for (var i = 0; i < length; ++i)
			{
				if (!ReelsProbe.IsSingleIcon(reel, (index + i) % reel.Length))
					return false;
			}
			return true;
		}
	}
}
