/*
 * Base Autofac module that registers Facebook settings, the exception-mapping decorator and the
 * dialog lifecycle provider, all as singletons. The settings are built lazily from dynamic config
 * on first resolve. The decorator wraps the IFacebook registered under the name
 * FacebookServiceName, and the lifecycle provider receives the decorator because it is the default
 * IFacebook.
 */
using System;
using Autofac;
using Autofac.Core;
using DynamicConfig;
using EventStreaming;
using Facebook.Common;
using SYDENOR.Common.Logging;
using SYDENOR.Common.ThridParty;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.DynamicConfigConstants;

namespace BRITEVEX.Social.Facebook.Bootstrap
{
    public abstract class FacebookModule : IModuleBootstrapper
    {
        protected const string CrossPlatformFacebookSettingsServiceName = "cross-fb-settings";
        protected const string PlatformFacebookServiceName             = "fb-platform-impl";
        protected const string FacebookServiceName                     = "IFacebook";

        /// <summary>
        /// Both values are read inside the settings lambda at resolve time, so a derived module can
        /// change them before the container resolves FacebookSettings.
        /// </summary>
        protected int       DefaultFriendsLimit    { get; set; } = 1000;
        protected TimeSpan Timeout                { get; set; } = TimeSpan.FromSeconds(15);

        public void Register(ContainerBuilder builder)
        {
            RegisterFacebook(builder);
        }

        private void RegisterFacebook(ContainerBuilder builder)
        {
            builder
                .Register(c =>
                            {
                                var dynamicConfig = c.Resolve<IDynamicConfig>();

                                var facebookAppId     = dynamicConfig.Get<string>("stage_data:facebook_app_id");
                                var facebookNamespace = dynamicConfig.Get<string>("stage_data:facebook_namespace");
                                var apiVersion        = dynamicConfig.Get<string>("facebook:api_version");
                                var connectionTimeout = Timeout;
                                // TryGet yields null when the key is absent, and null falls back
                                // to DefaultFriendsLimit. Example: with no "facebook:FriendsLimit"
                                // entry the limit is 1000, and a configured 200 gives 200.
                                var friendsLimit      = dynamicConfig.TryGet<int>("facebook:FriendsLimit") ?? DefaultFriendsLimit;

                                return new FacebookSettings(facebookAppId,
                                                            facebookNamespace,
                                                            apiVersion,
                                                            connectionTimeout,
                                                            friendsLimit,
                                                            DataProcessingOptions.LimitedWithGeolocation,
                                                            string.Empty,
                                                            true);
                            })
                .As<FacebookSettings>()
                .Named<FacebookSettings>(CrossPlatformFacebookSettingsServiceName)
                .SingleInstance();

            // The inner IFacebook is taken from the registration named FacebookServiceName, which
            // must exist in the container before the decorator is resolved.
            builder.RegisterType<FacebookWrapExceptionDecorator>()
                   .WithParameter(ResolvedParameter.ForNamed<IFacebook>(FacebookServiceName))
                   .As<IFacebook>()
                   .SingleInstance();

            // The lifecycle provider's IFacebook dependency resolves to the decorator, whose
            // events forward to the named inner instance.
            builder.RegisterType<FacebookLoginDialogLifecycleEventProvider>()
                .As<IThirdPartyDialogLifecycleEventProvider>()
                .SingleInstance();
        }
    }
}
