/*
 * Creates an IconModelComponent through ComponentFactory and checks which scene paths it asks the
 * resource builder for. The first test uses deep icons with the default sounds mode. The second
 * sets a sounds mode that the component rejects by throwing.
 */
using System;
using System.Collections.Generic;
using Autofac;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using Xunit;

namespace Renvatra.Tests.Machines
{
    // A slot component made by the machine's ComponentFactory (from its Autofac scope) loads its scenes through the
    // resource builder that the preloader hands it: IconModelComponent picks the icons and sounds paths by mode.
    public class SlotComponentFactoryTests
    {
        /// <summary>
        /// Each entry records the requested type name together with its path, so the test can see
        /// that both loads ask for a SceneObject.
        /// </summary>
        private class RecordingBuilder : IResourceBuilder
        {
            public readonly List<string> Built = new List<string>();

            public void Build<T>(string path)
            {
                Built.Add(typeof(T).Name + ":" + path);
            }
        }

        /// <summary>
        /// Each call builds a new container and a new factory, so no component settings carry over
        /// between tests.
        /// </summary>
        private static IconModelComponent Create()
        {
            var builder = new ContainerBuilder();
            builder.RegisterType<IconModelComponent>();
            return (IconModelComponent)new ComponentFactory(builder.Build()).Create(typeof(IconModelComponent));
        }

        [Fact]
        public void A_component_from_the_factory_builds_its_icons_deep_and_its_sounds_flat()
        {
            var component = Create();
            component.IconsPathMode = ScenePathMode.Deep;
            var resources = new RecordingBuilder();

            ((IResourceLoader)component).Load(resources);

            // Icons use the deep icons/icons.object path, and sounds stay at sounds.object.
            Assert.Equal(new[] { "SceneObject:icons/icons.object", "SceneObject:sounds.object" }, resources.Built);
        }

        [Fact]
        public void A_path_mode_this_icon_model_does_not_know_fails_the_load()
        {
            var component = Create();
            // Setting PerGame on the sounds path is enough to make Load throw
            // NotSupportedException.
            component.SoundsPathMode = ScenePathMode.PerGame;

            Assert.Throws<NotSupportedException>(() => component.Load(new RecordingBuilder()));
        }
    }
}
