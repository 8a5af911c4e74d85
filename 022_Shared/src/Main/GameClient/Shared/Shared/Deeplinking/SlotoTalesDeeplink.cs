using System.Collections.Generic;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;

namespace BRITEVEX.Shared.Deeplinking
{
    public class SlotoTalesDeeplink : DeeplinkBase
    {
        public SlotoTalesDeeplink(Dictionary<string, string> parameters) : base(parameters) { }
    }
}
