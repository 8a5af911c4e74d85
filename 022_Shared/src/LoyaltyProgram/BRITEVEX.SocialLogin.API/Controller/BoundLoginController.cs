/*
 * When initialized, this UI controller packs its login source, mode-aware target, dispose token,
 * view context and itself into one LoginParams. It hands that object to every registered
 * IConnectToLoginModeBinder. SetData must be called before initialization, or the binders receive
 * a null source and target. Start, stop and dispose do nothing here.
 */
using System.Collections.Generic;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.CommonViews.Popups.Social;

namespace BRITEVEX.SocialLogin.API.Controller
{
    public class BoundLoginController : UIControllerBase
    {
        private readonly IEnumerable<IConnectToLoginModeBinder> _loginModeBinders;
        
        protected string LoginSource;
        protected IConnectToLoginModeAware ConnectToLoginModeAware;

        public void SetData(string source, IConnectToLoginModeAware connectToLoginModeAware)
        {
            LoginSource = source;
            ConnectToLoginModeAware = connectToLoginModeAware;
        }
        
        /// <summary>
        /// Defaults to an empty action, so invoking it without an assigned handler does nothing
        /// rather than throwing.
        /// </summary>
        public System.Action OnLoginCompleted = () => { };

        public BoundLoginController(UIFactory uiFactory, IOverlayFactory overlayFactory,
            IEnumerable<IConnectToLoginModeBinder> loginModeBinders) : base(uiFactory, overlayFactory)
        {
            _loginModeBinders = loginModeBinders;
        }

        protected override void OnInitialize()
        {
            var loginParams = new LoginParams(
                ConnectToLoginModeAware,
                DisposeToken,
                ViewContext,
                LoginSource,
                this);

            foreach (var binder in _loginModeBinders)
            {
                binder.Bind(loginParams);
            }
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
