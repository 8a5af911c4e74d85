/*
 * Keeps, for each reel engine (game field), a symbol enumerator whose spinning strips are swapped
 * so that reels stop on the response's symbols. OnInitialize builds one enumerator per engine. It
 * seeds the visible window from the start response if the field is active, or with random icons if
 * it is not, and loads the configured spin strips. On each request, InjectWinTapes writes every
 * field's result window into a copy of its strips at a random row and installs that copy. When the
 * field's last reel stops, the saved strips are put back. WithReelEngineComponent has to be called
 * before the component starts or initializes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JsonParser;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Ebn.Spin.IconEnumerator;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.FakeReels;
using BRITEVEX.Machines.Slots.Components.MultiEngine.SpinBoosters;
using BRITEVEX.Machines.Slots.Components.SpinGenerator;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Info;
using Core.Config;
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
	public class MultiEngineIconEnumeratorComponent : IconEnumeratorComponent, IMultiEngineIconEnumerator
	{
		protected readonly Game Game;
		protected readonly MultiEngineReelConfigComponent ConfigComponent;
		protected readonly MultiEngineResponseHolderComponent ResponseHolder;

		/// <summary>
		/// Deep copy of each engine's strips taken just before injection; a slot stays null until
		/// that engine's first injection, and ReelEngineOnReelStopped restores nothing while it is
		/// null.
		/// </summary>
		protected readonly List<List<int>>[] SavedFakeReels;
		protected readonly List<List<int>>[] CurrentFakeReels;

		protected MultiEngineReelEngineComponent _reelEngineComponent;

		public IReadOnlyList<IIconEnumerator> IconEnumerators { get; private set; }

		public MultiEngineIconEnumeratorComponent(Game game, MultiEngineReelConfigComponent configComponent, MultiEngineResponseHolderComponent responseHolder)
		{
			Game = game;
			ConfigComponent = configComponent;
			ResponseHolder = responseHolder;

			// Both arrays are indexed by engine, so every engine index used later must be below
			// EnginesCount.
			SavedFakeReels = new List<List<int>>[ConfigComponent.EnginesCount];
			CurrentFakeReels = new List<List<int>>[ConfigComponent.EnginesCount];
		}

		/// <summary>
		/// OnStart and OnInitialize both dereference the stored component, so this must run before
		/// either of them or they throw.
		/// </summary>
		public void WithReelEngineComponent(MultiEngineReelEngineComponent reelEngineComponent)
		{
			_reelEngineComponent = reelEngineComponent;
		}

		protected override void OnStart()
		{
			base.OnStart();

			StateMachine.MakeRequest.ParamedEntered += InjectWinTapes;
			_reelEngineComponent.ReelStopped += ReelEngineOnReelStopped;
		}

		protected virtual void ReelEngineOnReelStopped(EngineInfo engineInfo, int reel)
		{
			// Only the stop of the engine's last reel restores the saved strips, so every column
			// has already stopped on the injected symbols; with a ReelCount of 5 this is reel 4.
			if (reel == ConfigComponent.ReelConfigs[engineInfo.Index].ReelCount - 1 &&
				SavedFakeReels[engineInfo.Index] != null)
			{
				AssignFakeReels(engineInfo.Index, SavedFakeReels[engineInfo.Index]);
			}
		}

		protected override void OnStop()
		{
			base.OnStop();

			StateMachine.MakeRequest.ParamedEntered -= InjectWinTapes;
		}

		protected virtual void InjectWinTapes(SpinResponseEx current, SpinResponseEx previous)
		{
			for (var index = 0; index < ConfigComponent.EnginesCount; index++)
			{
				var subViewReel = ResponseHolder.SubViewReels[index];
				if (subViewReel != null)
				{
					// -1 is the filler value of placeholder reels for a field with no result; a
					// field whose window holds any -1 keeps its current strips untouched.
					var needAssignFakeReels = !subViewReel.Any(r => r.Contains(-1));
					if (!needAssignFakeReels)
					{
						continue;
					}

					var fakeReels = CurrentFakeReels[index];
					// The untouched strips are saved as a deep copy so the restore after the stop
					// brings back the strips as they were before the result symbols were written
					// in.
					SavedFakeReels[index] = CopyReels(fakeReels);

					var injectedReel = fakeReels.ToLineReel();
					for (int reelIndex = 0; reelIndex < subViewReel.Count; reelIndex++)
					{
						var viewReel = subViewReel[reelIndex];
						// Leaves room for the whole window below the start row: with 30 rows
						// available in this column and a 3-row window, this gives 27 possible
						// start values.
						var linesCount = GetLinesCount(injectedReel, reelIndex) - viewReel.Count;
						var offset = Game.Random.Next(0, linesCount);

						// Overwrites the column rows from the offset down with the response
						// symbols, so the strip holds the exact result at a random place.
						InjectSingleReel(index, viewReel, injectedReel, offset, reelIndex);						
					}
					
					// Converts the edited line-ordered strips back to per-reel form, using the
					// engine's reel count, and installs them as the current strips.
					AssignFakeReels(index, injectedReel.ToReelLine(GetReelCount(index)));
				}
			}
		}

		protected virtual int GetReelCount(int engineIndex)
		{
			return ConfigComponent.ReelConfigs[engineIndex].ReelCount;
		}

		protected virtual void InjectSingleReel(int engineIndex, List<int> sourceReel, List<List<int>> destReel, int offset, int reelIndex)
		{
			for (int i = 0; i < sourceReel.Count; i++)
			{
				// destReel is indexed [row][reel], so rows offset to offset + sourceReel.Count - 1
				// must exist and be long enough for reelIndex.
				destReel[i + offset][reelIndex] = sourceReel[i];
			}
		}

		protected override void OnInitialize()
		{
			var fullResultScreenReels = StartGameResponse.InitialReels.ToLineReel();
			var iconEnumerators = new List<IIconEnumerator>(ConfigComponent.EnginesCount);

			for (int index = 0; index < ConfigComponent.EnginesCount; index++)
			{
				var iconEnumerator = CreateIconEnumerator(index, ConfigComponent.ReelConfigs[index]);
				var mapping = ConfigComponent.ReelMappings[index];
				var isActive = _reelEngineComponent.WillBeActiveGameField(index, StartGameResponse);
				var subViewReels = _reelEngineComponent.ExtractSubViewReels(index, fullResultScreenReels);

				// An active field shows its real start symbols; an inactive one gets random icons
				// sized by its mapping bounds, with width as reels and height as lines.
				iconEnumerator.SetInitialReels(isActive ? GetPreparedInitialReels(subViewReels, index) : CreateFakeInitialReels(index, mapping.Bounds.Width, mapping.Bounds.Height));

				// Each engine spins on its own configured strips, prepared per engine with the
				// shared game random.
				CurrentFakeReels[index] = GetCurrentFakeReelsForReelEngine(index);
				iconEnumerator.SetSpinedReels(CurrentFakeReels[index]);

				iconEnumerators.Add(iconEnumerator);
			}

			IconEnumerators = new ReadOnlyCollection<IIconEnumerator>(iconEnumerators);
		}

		protected virtual List<List<int>> GetCurrentFakeReelsForReelEngine(int engineIndex)
		{
			return ConfigComponent.SlotsParams[engineIndex].PrepareSpinedReels(ConfigComponent.GameConfigs[engineIndex].StaticConfig.SpinedReels.GetSpinedReels().ToLineReel(), Game.Random);
		}

		protected virtual List<List<int>> CreateFakeInitialReels(int index, int reelCount, int lineCount)
		{
			var iconsRandom = GetIconsRandomFunc(index);
			var reels = new List<List<int>>();
            
			for (var i = 0; i < reelCount; i++)
			{
				reels.Add(new List<int>(lineCount));
				for (var j = 0; j < lineCount; j++)
				{
					reels[i].Add(iconsRandom.Invoke(0));
				}
			}
            
			return reels;
		}

		protected virtual Func<int, int> GetIconsRandomFunc(int index)
		{
			// The argument is ignored; every call draws a fresh value from Game.Random.
			return i => Game.Random.Next(0);
		}

		protected virtual IIconEnumerator CreateIconEnumerator(int engineIndex, IReelsConfig reelsConfig)
		{
			return new SymbolEnumerator(reelsConfig.ReelCount, reelsConfig.LineCount, ConfigComponent.SlotsParams[engineIndex].Symbols, GetIconsRandomFunc(engineIndex));
		}

		protected static List<List<int>> CopyReels(List<List<int>> reels)
		{
			return reels.Select(r => r.ToList()).ToList();
		}

        private static int GetLinesCount(List<List<int>> fakeReels, int reelIndex)
        {
            for (var index = 0; index < fakeReels.Count; index++)
            {
                if (fakeReels[index].Count <= reelIndex)
                {
                    // For rows of lengths 5, 5, 3 and reelIndex 4, the third row is the first too
                    // short, so the result is 3; if every row reaches the column, the full row
                    // count is returned.
                    return index + 1;
                }
            }

            return fakeReels.Count;
        }

		protected virtual void AssignFakeReels(int index, List<List<int>> newFakeReels)
		{
			// Setting the field and the enumerator in one expression keeps them in step;
			// IconEnumerators exists only after OnInitialize.
			IconEnumerators[index].SetSpinedReels(CurrentFakeReels[index] = newFakeReels);
		}

		protected virtual List<List<int>> GetPreparedInitialReels(List<List<int>> initialReels, int reelEngineIndex)
		{
			// The default returns the extracted window unchanged.
			return initialReels;
		}
	}
}
