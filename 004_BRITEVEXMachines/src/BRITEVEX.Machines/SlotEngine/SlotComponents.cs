/*
 * Builds a slot machine's component list from its JSON configuration and registers the supporting
 * engine types with Autofac. Register walks the configured components and looks each name up in a
 * feature matrix, extended with any custom components. Depending on the matrix entry's
 * availability code, it appends the component either as its own type or under an alternative
 * mapping. After the loop, two components not listed in the JSON are appended.
 * RegisterSlotTypesInternal binds each custom builder type as an IArtBuilder and hands the same
 * key-to-type map to the builder registry on activation, which is how string keys later resolve to
 * builders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtEngine.Base.ArtEngine.Loader;
using Autofac;
using Autofac.Core;
using JetBrains.Annotations;
using BRITEVEX.Machines.SlotEngine.Builders;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;
using BRITEVEX.Machines.Slots.Games.Common.FreeSpinsPopups;
using BRITEVEX.Machines.Slots.Info;
using XLog;

namespace BRITEVEX.Machines.SlotEngine
{
	[UsedImplicitly]
    public class SlotComponentsConfig : SlotComponentsBase
    {
		private static readonly Logger Log = LogManager.Default.GetLogger("SlotComponentsConfig");
		private readonly ConfigData _jsonConfig;
        private readonly Dictionary<string, Type> _customBuilders;
        private readonly Dictionary<string, Type> _customComponents;

		public SlotComponentsConfig(ConfigData jsonConfig, Dictionary<string, Type> customBuilders, ComponentFactory controllerContext, SlotContext slotContext, Dictionary<string, Type> customComponents = null)
			: base(controllerContext, slotContext)
		{
			// Fields are assigned before Register and Configure run, because these overrides read
			// them from inside the constructor.
			_jsonConfig = jsonConfig;
			_customBuilders = customBuilders;
			_customComponents = customComponents;

			Register();
			Configure();
		}

		protected override void Register()
        {
            // With no JSON config nothing is appended, not even the two fixed components at the
            // end.
            if (_jsonConfig == null)
            {
                return;
            }

			SlotComponentsFeatureMatrix.CreateFeatureMatrixAdded();
            var featureMatrix = SlotComponentsFeatureMatrix.CreateFeatureMatrix();
            // Custom components get availability code 0, so they are appended as engine-only
            // entries and override a matrix entry of the same name.
            foreach (var custom in _customComponents ?? new Dictionary<string, Type>())
                featureMatrix[custom.Key] = new Tuple<int, Type, Type, Type[]>(0, custom.Value, null, null);

            foreach (Dictionary<string, object> c in _jsonConfig.Components)
            {
                var name = c["name"].ToString();
                // Entries flagged isDev with a boolean true are skipped; a missing flag or a
                // non-boolean value does not skip.
                if (c.ContainsKey("isDev") && c["isDev"] is bool && (bool)c["isDev"])
                {
                    continue;
                }

                if (!featureMatrix.ContainsKey(name))
                {
                    Log.Error(name + " is not in FeatureMatrix");
                    continue;
                }

                var feature = featureMatrix[name];
                if (feature.Item1 == 100)
                {
                    //not available for ENGINE
                    continue;
                }

                // Codes other than 0, 1 and 100 fall through both branches, so such a component is
                // not appended and nothing is logged.
                if (feature.Item1 == 0)
                {
                    //available only for ENGINE
                    Append(feature.Item2, c);
                }
                else if (feature.Item1 == 1)
                {
                    //available for ENGINE and FLASH
                    AppendAs(feature.Item2, feature.Item3, c, feature.Item4);
                }
            }

			// add components not included into json.
			Append(typeof(SharingComponent));

			Append(typeof(MachineSidePanelsComponent));
        }

		protected override void Configure() { }

		protected override void RegisterSlotTypesInternal(ContainerBuilder containerBuilder)
		{
			base.RegisterSlotTypesInternal(containerBuilder);

			// bind all custom builders
			if (_customBuilders != null)
			{
				foreach (var v in _customBuilders.Values)
				{
					containerBuilder.RegisterType(v).As<IArtBuilder>();
				}
			}

			// OnActivated replaces the registry's map with the custom builders map, which can be
			// null; GetArtBuilder checks for that.
			containerBuilder.RegisterType<ArtEngineBuilderRegistrationComponent>().SingleInstance().OnActivated(e =>
			{
				e.Instance.Builders = _customBuilders;
			});

			containerBuilder.RegisterType<DataBuilder>().SingleInstance();

			containerBuilder.RegisterType<ServiceComponentsHolder>().SingleInstance();

			containerBuilder.RegisterType<StartBonusGameComponent>().As<IIgnoreBonusGame>();

			//------------------------EndFreespinsPopupsComponent-------------------------------
			containerBuilder.RegisterType<EndFreespinsPopupsHolder>().SingleInstance();
			containerBuilder.RegisterType<BRITEVEX.Machines.Slots.Components.PopupsComponents.EndFreespinPopupComponentHolder>();
			containerBuilder.RegisterType<BRITEVEX.Machines.Slots.Components.PopupsComponents.EndFreespinsWithCoinsSharePopupComponentHolder>();

			containerBuilder.RegisterType<MultiEngineServiceComponentsHolder>().SingleInstance();
			//-----------------------IconModelComponent----------------------------------------
			containerBuilder.RegisterType<IconModelComponent>().SingleInstance();

			//------------------------Autospin Feature-------------------------------
			containerBuilder.RegisterType<AutospinFeature>()
				.InstancePerLifetimeScope()
				.OnActivating(delegate(IActivatingEventArgs<AutospinFeature> e)
				{
					// Each lifetime scope gets its own AutospinFeature, configured on activation
					// with whether the slot has an external bonus.
					e.Instance.WithParams(SlotContext.HasExternalBonus);
				});
		}
    }
}
