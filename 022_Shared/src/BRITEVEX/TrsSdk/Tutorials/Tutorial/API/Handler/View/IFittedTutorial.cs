/*
 * Declares an array of bound nodes and an array of Action callbacks for the fitter.
 */
using System;
using Evtero.Scene.V3;

namespace BRITEVEX.Tutorial.Api.Handler.View
{
	public interface IFittedTutorial
	{
		AbstractNode[] FitterBoundNodes { get; }
		Action[] FitterShowPosition { get; }
	}
}
