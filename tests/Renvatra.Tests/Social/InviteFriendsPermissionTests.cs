using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Autofac;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Shared.SocialNetwork;
using Evtero.Scene.V3;
using SocialNetwork.Permissions;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using Xunit;
using XLog;

namespace Renvatra.Tests.Social
{
    // CheckAndAquirePermissionCommand as InviteFriendsUserAction takes it from the command factory: a login without
    // permissions answers no without asking; a Facebook login that already has the permission answers yes, asking
    // under the overlay (no invite popup then).
    public class InviteFriendsPermissionTests
    {
        /// <summary>
        /// Counts HasPermissionAsync calls and samples the overlay state at that moment; Overlay
        /// must be set before the first query.
        /// </summary>
        private class Permissions : IPermissionsManager
        {
            public readonly HashSet<Permission> Granted = new HashSet<Permission>();
            public int Asked;
            public bool OverlayWhileAsked;
            public Overlay Overlay;

            public Task<bool> HasPermissionAsync(Permission permission)
            {
                Asked++;
                OverlayWhileAsked = Overlay.Shown;
                return Task.FromResult(Granted.Contains(permission));
            }

            /// <summary>
            /// Answers with the granted set whatever was asked for.
            /// </summary>
            public Task<ISet<Permission>> RequestPermissionsAsync(params Permission[] permissions) => Task.FromResult<ISet<Permission>>(Granted);

            public ISet<Permission> GetGrantedPermissions() => Granted;
        }

        private class Overlay : IOverlayFactory
        {
            public bool Shown;

            /// <summary>
            /// Marks the overlay as shown and returns a handle whose disposal hides it, so Shown
            /// tells whether the handle is still held.
            /// </summary>
            public IDisposable Show(IViewContext viewContext)
            {
                Shown = true;
                return new global::Evtero.Utils.DisposableSource(() => Shown = false);
            }
        }

        private class Login : ILoginModeProvider
        {
            /// <summary>
            /// Settable, so that the test can change the login mode between the two runs.
            /// </summary>
            public LoginMode Current { get; set; }
        }

        /// <summary>
        /// A controller with empty lifecycle hooks, used only as the parent the command runs
        /// against.
        /// </summary>
        private class Parent : ControllerBase
        {
            protected override void OnInitialize() { }
            protected override void OnStart() { }
            protected override void OnStop() { }
            protected override void OnDispose() { }
        }

        [Fact]
        public async Task OnlyAPermissionLoginAsks_AndAGrantedPermissionAnswersYes()
        {
            // Initializes logging once per process; later runs find the config set and skip this
            // step.
            if (LogManager.Default.Config == null)
                LogManager.Init(new LogConfig(null));
            var overlay = new Overlay();
            var permissions = new Permissions { Overlay = overlay };
            var login = new Login { Current = LoginMode.Standalone };
            var builder = new ContainerBuilder();
            builder.RegisterInstance(permissions).As<IPermissionsManager>();
            builder.RegisterInstance(overlay).As<IOverlayFactory>();
            builder.RegisterInstance(login).As<ILoginModeProvider>();
            // The factories are built from the container's scope, so the command and its
            // dependencies come from these registrations.
            builder.Register(c => new BRITEVEX.Shared.ControllerFactory(c.Resolve<ILifetimeScope>())).AsSelf();
            builder.RegisterType<CheckAndAquirePermissionCommand>().AsSelf();
            builder.Register(c => new CommandFactory(c.Resolve<IComponentContext>())).AsSelf();
            var container = builder.Build();
            var commands = container.Resolve<CommandFactory>();
            var parent = new Parent();
            // The parent gets a view context over an empty container node and a navigation stack
            // before the command is run with it.
            parent.SetViewContext(new SYDENOR.Common.UI.ViewContext.ViewContext(new ContainerNode(null), new SYDENOR.Common.NavigationStack()));

            // Standalone login: the answer is no, and the permissions manager is never asked.
            Assert.False(await commands.Get<CheckAndAquirePermissionCommand>().Execute(parent, Permission.PublishToFeed, "invite friends"));
            Assert.Equal(0, permissions.Asked);

            // The registered provider is this same instance, so changing Current here changes what
            // the next command sees.
            login.Current = LoginMode.Facebook;
            permissions.Granted.Add(Permission.PublishToFeed);
            Assert.True(await commands.Get<CheckAndAquirePermissionCommand>().Execute(parent, Permission.PublishToFeed, "invite friends"));
            Assert.Equal(1, permissions.Asked);
            // The overlay was up while the permission was checked and was hidden once the command
            // finished.
            Assert.True(permissions.OverlayWhileAsked);
            Assert.False(overlay.Shown);
        }
    }
}
