/*
 * Bundles what a bonus view needs: a resource node, a tuple of chips, info and config, two mode
 * flags and a canvas.
 */
using System;
using Evtero.Scene.V3;
using BRITEVEX.Chips.Api.Model;

// ReSharper disable once CheckNamespace

namespace BRITEVEX.CasinoBonusBL.Model.API
{
    public class CasinoBonusBLViewModel
    {
        public AbstractNode resource;
        public Tuple<ChipsDtoModel, CasinoBonusBLInfoModel, CasinoBonusBLConfigModel> casinoBonusData;
        public bool isOwnerResource;
        public bool isPopupMode;
        public ContainerNode Canvas;
    }
}
