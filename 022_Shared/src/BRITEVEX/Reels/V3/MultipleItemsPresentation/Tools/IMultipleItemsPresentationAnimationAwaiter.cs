/*
 * Declares one method that combines an item move and an item appearance according to a
 * MultipleItemsAppearanceType, stoppable through a CancellationToken. Both steps arrive as Func
 * factories rather than running tasks, so the implementation decides when each one starts.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Settings;

namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Tools
{
	internal interface IMultipleItemsPresentationAnimationAwaiter
	{
	    Task<Unit> AwaitAnimation(Func<Task<Unit>> itemMoveTask, Func<Task<Unit>> itemAppearanceTask,
	        MultipleItemsAppearanceType appearanceType, CancellationToken stopToken);
    }
}
