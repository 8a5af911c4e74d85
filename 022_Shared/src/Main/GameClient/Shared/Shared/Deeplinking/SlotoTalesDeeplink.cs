using System.Collections.Generic;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
// using BRITEVEX.Shared.SlotoCards.Constants; (another version's SlotoCards home; nothing of it is used here, and declaring it would hide BRITEVEX.SlotoCards)
// using BRITEVEX.Shared.SlotoCards.Controller; (another version's SlotoCards home; nothing of it is used here, and declaring it would hide BRITEVEX.SlotoCards)

namespace BRITEVEX.Shared.Deeplinking
{
    public class SlotoTalesDeeplink : DeeplinkBase
    {
        public SlotoTalesDeeplink(Dictionary<string, string> parameters) : base(parameters) { }
    }
}
