/*
 * Registers the bottom-panel icon controllers and views for player profile, stash and inbox. All
 * of them are externally owned, so disposal is left to whoever resolves them.
 */
using Autofac;
using BRITEVEX.Arena.Panels.Bottom.Icons;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.AutofacExtensions;

namespace BRITEVEX.Arena.CompositionModules
{
	public class PlayerProfileArenaModule : IModuleBootstrapper
	{
		#region Public methods

		public void Register(ContainerBuilder builder)
		{
			builder.RegisterType<PlayerProfileIconController>().ExternallyOwned();
			builder.RegisterType<PlayerProfileIconView>().ExternallyOwned();
			builder.RegisterType<StashIconController>().ExternallyOwned();
			builder.RegisterType<StashIconView>().ExternallyOwned();
			builder.RegisterType<InboxIconController>().ExternallyOwned();
		}

		#endregion
	}
}
