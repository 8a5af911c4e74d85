/*
 * Runs the lantern pick bonus and turns server responses into its DTOs. LanternsGame needs
 * OnStartPreload or OnRestorePreload to build the LanternsScene before OnStart or OnRestore uses
 * it. It then starts or restores that scene and waits for its result. A non-null free-spins count
 * leads to a StartFreeSpinsPopup and a wait on that popup too. The converters map CommonResponse
 * fields into RestoreDto, LanternsInitDto or LanternsRestoreDto, LanternsDto and PandaRoundDto.
 */
using System;
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame265.Rounds.Scatter;

namespace BRITEVEX.Machines.MiniGames.MiniGame265
{
	internal class LanternsGame : IMiniGameBaseNewEngine
	{
		/// <summary>
		/// Delegates are called on every access through Engine and Processor, so those instances
		/// need only exist when first used, not at construction.
		/// </summary>
		readonly Func<IEvteroEngine> _lazyEngine;
		readonly Func<Processor> _lazyProcessor;

		LanternsScene _lanterns;
		StartFreeSpinsPopup _startFreeSpinsPopup;

		IEvteroEngine Engine => _lazyEngine();
		Processor Processor => _lazyProcessor();

		public LanternsGame(Func<IEvteroEngine> lazyEngine, Func<Processor> lazyProcessor)
		{
			_lazyEngine = lazyEngine;
			_lazyProcessor = lazyProcessor;
		}

		public async Task OnStart()
		{
			// _lanterns is null unless a preload method ran first; the using block disposes the
			// scene after the round finishes or throws, while the field still refers to it.
			using (var scene = _lanterns)
			{
				scene.Start(Processor);
				await LanternsRound();
			}
		}

		public async Task OnRestore()
		{
			using (var scene = _lanterns)
			{
				scene.Restore(Processor);
				await LanternsRound();
			}
		}
		public async Task OnStartPreload()
		{
			_lanterns = await Engine.BuildSceneAsync(() => new LanternsScene());
		}
		public async Task OnRestorePreload()
		{
			_lanterns = await Engine.BuildSceneAsync(() => new LanternsScene());
		}

		async Task LanternsRound()
		{
			// The scene completes with a nullable count; null means the round awarded no free
			// spins, so no popup is built.
			var freeSpins = await Processor.WaitCompletion<LanternsScene, int?>(_lanterns);
			if (freeSpins != null)
			{
				_startFreeSpinsPopup = await Engine.BuildSceneAsync(() => new StartFreeSpinsPopup(freeSpins.Value));
				await Processor.WaitCompletion(_startFreeSpinsPopup);
			}
		}
	}

	public class RestoreConverter : ServerConverter<RestoreDto>
	{
		public override RestoreDto Convert(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse response)
		{
			var dto = new RestoreDto();
			var bonusStepHistory = response.bonus_step_history;
			// With a null or empty history RestoreIndex stays 0; otherwise it is the number of
			// steps already played (e.g. 3 steps gives 3), and TotalWin comes from the last step's
			// amount.
			if (bonusStepHistory != null && bonusStepHistory.Length > 0)
			{
				dto.RestoreIndex = bonusStepHistory.Length;
				dto.TotalWin = System.Convert.ToInt64(bonusStepHistory[bonusStepHistory.Length - 1].amount);
			}
			return dto;
		}
	}

	public class LanternsInitConverter : ServerConverter<LanternsInitDto>
	{
		public override LanternsInitDto Convert(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse response)
		{
			var bonusStepHistory = response.bonus_step_history;
			// No history means a fresh start: all picks come from values[0] and no free spins are
			// carried over.
			if (bonusStepHistory == null)
			{
				return new LanternsInitDto
				{
					Picks = response.values[0],
					FreeSpins = 0
				};
			}

			var size = bonusStepHistory.Length;
			// Picks starts as the granted picks minus the steps already used and then gains any
			// won picks. For example, values[0]=5 with two steps, one Picks lantern worth 3 and
			// one FreeSpins lantern worth 10, gives Picks 5-2+3=6 and FreeSpins 10.
			var restoredDto = new LanternsRestoreDto
			{
				Picks = response.values[0] - size,
				Lanterns = new int[size],
				Icons = new int[size],
				Types = new LanternType[size],
			};

			for (int i = 0; i < size; i++)
			{
				var step = bonusStepHistory[i];
				restoredDto.Lanterns[i] = step.userSelection;
				restoredDto.Icons[i] = step.icons[0];
				restoredDto.Types[i] = (LanternType) System.Convert.ToInt32(step.zIcons[0]);
				// Lantern types other than FreeSpins and Picks add to neither total.
				switch (restoredDto.Types[i])
				{
					case LanternType.FreeSpins:
						restoredDto.FreeSpins += restoredDto.Icons[i];
						break;
					case LanternType.Picks:
						restoredDto.Picks += restoredDto.Icons[i];
						break;
				}
			}

			return restoredDto;
		}
	}

	public class LanternsConverter : ServerConverter<LanternsDto>
	{
		public override LanternsDto Convert(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse response)
		{
			// bonusStateInt 1 marks the final pick. Only then are the whole board's icons and
			// types copied, and the type and amount are read at index userSelection instead of 0.
			// For example, last with userSelection 4 reads zIcons[4] and icons[4], while an
			// ordinary pick reads index 0.
			var isLast = response.bonusStateInt == 1;
			var lastIndex = 0;

			var dto = new LanternsDto
			{
				Lantern = response.userSelection
			};

			if (isLast)
			{
				lastIndex = response.userSelection;
				dto.Last = true;
				dto.Icons = response.icons;
				dto.Types = ToArray(response.zIcons);
			}
			dto.Type = (LanternType) System.Convert.ToInt32(response.zIcons[lastIndex]);
			dto.Amount = response.icons[lastIndex];
			dto.Lantern = response.userSelection;
			return dto;
		}

		/// <summary>
		/// Converts each boxed server value to an int and casts it to LanternType, keeping the
		/// element order.
		/// </summary>
		public static LanternType[] ToArray(object[] source)
		{
			var dest = new LanternType[source.Length];
			for (int i = 0; i < source.Length; i++)
			{
				dest[i] = (LanternType) System.Convert.ToInt32(source[i]);
			}
			return dest;
		}

	    #region Nested type: PandaRoundConvertor

	    public class PandaRoundConvertor : ServerConverter<PandaRoundDto>
	    {
	        public override PandaRoundDto Convert(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse response)
	        {
                // IsWin is true only when levelAmount is positive; TotalWin and LevelAmount are
                // converted to long from amount and levelAmount.
                return new PandaRoundDto
                {
                    UserSelection = response.userSelection,
                    TotalWin = System.Convert.ToInt64(response.amount),
                    LevelAmount = System.Convert.ToInt64(response.levelAmount),
                    IsWin = response.levelAmount > 0,
                    Icons = response.icons,
                };
            }
	    }
	    #endregion
    }
}
