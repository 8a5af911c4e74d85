/*
 * Exposes async events for a dialog opening and a dialog closing, and is disposable.
 */
using Core.Utils;
using System;

namespace SYDENOR.Common.ThridParty
{
    public interface IThirdPartyDialogLifecycleEventProvider : IDisposable
	{
		AsyncEvent DialogOpening { get; }
		AsyncEvent DialogClosed { get; }
	}
}
