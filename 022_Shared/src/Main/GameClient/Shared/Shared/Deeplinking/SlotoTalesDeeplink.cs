using System.Collections.Generic;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.SlotoCards.Constants;
using BRITEVEX.Shared.SlotoCards.Controller;

namespace BRITEVEX.Shared.Deeplinking
{
    public class SlotoTalesDeeplink : DeeplinkBase
    {
        public SlotoTalesDeeplink(Dictionary<string, string> parameters) : base(parameters) { }
    }
}
