/*
 * Holds the full list of rules exactly as it was received, with no conversion.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace

namespace BRITEVEX.CasinoBonusBL.API.Model
{
#pragma warning disable 169

    public class CasinoBonusBLFullConfigDtoModel
    {
        public List<CasinoBonusBLRuleDtoModel> rules;
    }
#pragma warning restore 169
}
