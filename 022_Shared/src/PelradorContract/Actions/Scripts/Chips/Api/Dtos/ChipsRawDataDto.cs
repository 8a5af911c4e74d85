/*
 * Carries chips data as an untyped string-keyed dictionary.
 */
using System.Collections.Generic;

namespace BRITEVEX.Chips.Api.Model
{
    public class ChipsRawDataDto
    {
        public Dictionary<string, object> Data;
    }
}
