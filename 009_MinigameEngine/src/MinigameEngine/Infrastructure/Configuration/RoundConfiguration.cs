/*
 * Settings for one round, stored unchanged. Type, SceneAlign and DimPercent stay strings here even
 * though IRound exposes a RoundType and a double. Execute and Parameters are kept as raw XML nodes
 * for later parsing. Jump is the only value that is already typed.
 */
using System.Collections.Generic;
using Evtero;

namespace MinigameEngine.Infrastructure.Configuration
{
    public class RoundConfiguration
    {
        /// <summary>
        /// No argument is checked, so components or either XML node may arrive null.
        /// </summary>
        public RoundConfiguration(string name, string type, string scene, string sceneAlign, bool jump, XmlNode execute,
            XmlNode parameters, string dimPercent, List<ComponentConfiguration> components, string returnState)
        {
            Name = name;
            Type = type;
            Scene = scene;
            SceneAlign = sceneAlign;
            Jump = jump;
            Execute = execute;
            Parameters = parameters;
            DimPercent = dimPercent;
            Components = components;
            ReturnState = returnState;
        }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public string Scene { get; private set; }

        public string SceneAlign { get; private set; }

        public bool Jump { get; private set; }

        public XmlNode Execute { get; private set; }

        public XmlNode Parameters { get; private set; }

        public string DimPercent { get; private set; }

        public List<ComponentConfiguration> Components { get; private set; }

        public string ReturnState { get; private set; }
    }
}
