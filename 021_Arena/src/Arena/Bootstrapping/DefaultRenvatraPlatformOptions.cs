/*
 * Supplies platform options for Arena; the tournaments policy page is always reported as hidden.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;

namespace BRITEVEX.Arena
{
	public class DefaultRenvatraPlatformOptions: IRenvatraPlatformOptions
	{
		public bool ShowTournamentsPolicyPage 
		{
			get { return false; }
		}
	}	
}
