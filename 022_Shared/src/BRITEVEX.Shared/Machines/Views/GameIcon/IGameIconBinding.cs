/*
 * A disposable data-view binding that exposes a settable InClassicRoom flag.
 */
using System;
using Evtero.MVC;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
	public interface IGameIconBinding : IDataViewBinding, IDisposable
	{
		bool InClassicRoom { get; set; }
	}
}
