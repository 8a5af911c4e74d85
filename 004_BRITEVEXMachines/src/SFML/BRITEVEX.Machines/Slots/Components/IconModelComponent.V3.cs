/*
 * Builds the component's icon model through a factory set by SetIconModelFactory or, with no
 * factory, as a default model capped at MaxIconCount. On the factory path the configured symbols
 * and long icons are passed on, and an empty list replaces either one when the parameters or that
 * list are missing.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys;

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class IconModelComponent
    {
        /// <summary>
        /// Default cap of 33 icons, used only by the default model.
        /// </summary>
        private int _maxIconCount = 33;

        public IIconModelFactory IconModelFactory { get; private set; }

        public int MaxIconCount
        {
            get { return _maxIconCount; }
            set { _maxIconCount = value; }
        }

        /// <summary>
        /// Must be called before CreateIconModel to take effect; passing null sends later calls
        /// back to the default model.
        /// </summary>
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
