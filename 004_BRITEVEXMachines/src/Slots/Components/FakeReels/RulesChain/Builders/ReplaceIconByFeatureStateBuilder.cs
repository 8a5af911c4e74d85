/*
 * Turns the current spin response's DYNAMIC_ICON_REPLACEMENT feature states into a map from one
 * icon id to another. It returns null when there is no rule data or when CurrentResponse holds no
 * SpinResponseEx.
 */
using System;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
    public class ReplaceIconByFeatureStateBuilder : AbstractRuleParamsBuilder
    {
        public override object Build(IRuleData source)
        {
            SymbolBySymbolDto result = null;
            if (source == null)
            {
                return result;
            }
            var response = source.GetDataValue("CurrentResponse") as SpinResponseEx;
            if (response == null)
            {
                return result;
            }
            // Each state needs FROM_ICON and TO_ICON values convertible to int. First throws if
            // either is absent, and ToDictionary throws if two states share a FROM_ICON.
            result = new SymbolBySymbolDto(response.FeatureStates.ByFeatureType("DYNAMIC_ICON_REPLACEMENT")
                .ToDictionary(f =>
                {
                    var value = f.Values.First(n => n.name == "FROM_ICON").value;
                    return Convert.ToInt32(value);
                }, f =>
                {
                    var value = f.Values.First(n => n.name == "TO_ICON").value;
                    return Convert.ToInt32(value);
                }));
            return result;
        }
    }
}
