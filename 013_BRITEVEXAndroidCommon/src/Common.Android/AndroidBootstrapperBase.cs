/*
 * Extends the shared bootstrapper with Android registrations tied to the main activity and the
 * game.
 */
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.Android.Common.CompositionModules;
using BRITEVEX.Arena;
using SyncPclStorage;

namespace BRITEVEX.Android.Common
{
    public class AndroidBootstrapperBase : BootstrapperBase
    {
        private readonly MainActivity _activity;

        public AndroidBootstrapperBase(MainActivity activity)
        {
            _activity = activity;
        }

        public MainActivity Activity
        {
            get { return _activity; }
        }

        protected override async Task RegisterGlobalServices(ContainerBuilder builder)
        {
            // The base services are registered first. Autofac's default is that the last
            // registration wins, so these modules can override base services of the same type.
            await base.RegisterGlobalServices(builder);
            // SyncStorage is set up before the modules are added to the builder.
            SyncStorage.Initialize(new SyncPclStorage.NET.SyncStorage());
            builder.RegisterModule(new AndroidThirdPartiesModule(Game, _activity));
            builder.RegisterModule(new AndroidDirectoriesModule());
            builder.RegisterModule(new AndroidBasicModule(_activity, Game));
        }
    }
}
