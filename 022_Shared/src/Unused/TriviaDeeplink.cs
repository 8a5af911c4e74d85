/*
 * Deeplink type that passes its parameter dictionary to DeeplinkBase unchanged.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Deeplinking
{
	public class TriviaDeeplink : DeeplinkBase
	{
		public TriviaDeeplink( Dictionary<string, string> parameters ) : base( parameters ) { }
	}
}
