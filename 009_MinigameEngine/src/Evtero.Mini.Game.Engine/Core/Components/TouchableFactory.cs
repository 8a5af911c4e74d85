/*
 * Builds a round component from its configuration by finding buttons in the round scene through
 * formatted ids. For dynamic components it first copies each button from a separate scene resource
 * into a numbered placeholder. The collected buttons are then wrapped either as a
 * ButtonsComponent, through an overridable method, or as a ShareComponent over the first button.
 */
namespace MinigameEngine.Core.Components
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using MinigameEngine.Infrastructure.Configuration;
    using MinigameEngine.Infrastructure.Enums;
    using MinigameEngine.Infrastructure.Executor.Extensions;
    using MinigameEngine.Infrastructure.Interface;

    using Evtero;
    using Evtero.Scene;
    using Evtero.SceneV2.Resource;
    using Evtero.SceneV2.Widgets;

    public class TouchableFactory
    {
        private readonly IResourceManager _resourceManager;
        private readonly SceneObject _rootScene;

        /// <summary>
        /// Cache for the one scene resource used for dynamic creation.
        /// </summary>
        private SceneResource _sceneResource;

        public TouchableFactory(SceneObject roundScene, IResourceManager resourceManager)
        {
            _rootScene = roundScene;
            _resourceManager = resourceManager;
        }

        public IRoundComponent Create(ComponentConfiguration configuration)
        {
            var buttons = new List<AbstractButton>();

            // Template.Count sets how many buttons are looked up, and ids are formatted with the
            // loop index. A value of btn_{0} with count 3 looks up btn_0, btn_1 and btn_2.
            for (int i = 0; i < configuration.Template.Count; i++)
            {
                // Dynamic creation adds the copy to the scene before the lookup below, so the new
                // button can be found on the same pass.
                if (configuration.Behaviour == BehaviourType.Dynamic)
                {
                    string source = configuration.Creation.SourceId;
                    string containerId = string.Format(configuration.Creation.TemplateId, i);
                    string placeHolderId = string.Format(configuration.PlaceHolder.Value, i);
                    SceneObject container = _rootScene.FindById<SceneObject>(placeHolderId);

                    CreateDynamic(GetResource(configuration.Creation.SourceScene), container, source, containerId, i);
                }

                string templateId = configuration.Template.Value;
                string btnId = string.Format(templateId, i);
                AbstractButton btn = CreateStaticButton(_rootScene, btnId);

                // Missing buttons are skipped, so the list can be shorter than Template.Count and
                // later indices shift down.
                if (btn != null)
                {
                    buttons.Add(btn);
                }
            }

            switch (configuration.Type)
            {
                case ComponentType.ButtonSet:
                    {
                        return GetButtonComponent(buttons, configuration, _rootScene);
                    }
                case ComponentType.Share:
                    {
                        // Uses the first button found, or null when none was found.
                        return new ShareComponent(buttons.FirstOrDefault());
                    }
                // Any other component type throws.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Virtual so that a derived factory can supply a different IButtonsComponent.
        /// </summary>
        protected virtual IButtonsComponent GetButtonComponent(List<AbstractButton> buttons,
            ComponentConfiguration configuration,
            SceneObject rootScene)
        {
            return new ButtonsComponent(
                                    buttons,
                                    configuration,
                                    rootScene);
        }

        /// <summary>
        /// Builds a fresh scene from the resource and takes the element whose id is containerId,
        /// which receives the configured SourceId. It renames that element to newId and attaches it
        /// under the placeholder target.
        /// </summary>
        private void CreateDynamic(
            SceneResource source,
            SceneObject target, string containerId, string newId, int index)
        {
            SceneObject creationScene = _resourceManager.BuildScene(source);
            SceneObject componentContainer = creationScene.FindById<SceneObject>(containerId);
            componentContainer.Id = newId;
            target.AddSceneAsChild(componentContainer);
        }

        private AbstractButton CreateStaticButton(SceneObject rootScene, string btnId)
        {
            // Searches by a dot-separated unique-id path; a found object that is not an
            // AbstractButton gives null.
            AbstractButton btn = rootScene.FindByUniqueId(btnId, '.') as AbstractButton;
            return btn;
        }

        private SceneResource GetResource(string sceneFile)
        {
            // Loads once and returns that first result on every later call, whatever file name is
            // passed.
            return _sceneResource ?? (_sceneResource = _resourceManager.LoadResource(sceneFile));
        }
    }
}
