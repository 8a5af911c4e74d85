using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys;

namespace BRITEVEX.Machines.Slots.Components
{
    /// <summary>
    /// The icon model of the newer components: made from the icon and sound scenes taken as V3 nodes (an older scene
    /// object is its SceneObjectNode, which the models take back as the scene object itself), by the component's icon
    /// model factory when one is set, else as the default model of MaxIconCount icons.
    /// </summary>
    public partial class IconModelComponent
    {
        private int _maxIconCount = 33;

        public IIconModelFactory IconModelFactory { get; private set; }

        /// <summary>How many icons the default model takes (33, as DefaultIconModel, unless set).</summary>
        public int MaxIconCount
        {
            get { return _maxIconCount; }
            set { _maxIconCount = value; }
        }

        public void SetIconModelFactory(IIconModelFactory iconModelFactory)
        {
            IconModelFactory = iconModelFactory;
        }

        protected virtual IIconModel CreateIconModel(AbstractNode icons, AbstractNode sounds)
        {
            if (IconModelFactory != null)
            {
                var symbols = Params != null && Params.Symbols != null ? Params.Symbols : new List<Symbol>();
                var longIcons = Params != null && Params.LongIcons != null ? Params.LongIcons : new List<LongIcon>();
                return IconModelFactory.Create(symbols, longIcons, icons, sounds);
            }
            return new DefaultIconModel(icons, sounds, CreateIconNameConvention(), string.Empty, MaxIconCount);
        }
    }
}
