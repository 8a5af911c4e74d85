using System.Collections.Generic;

namespace BRITEVEX.Shared.Deeplinking
{
    public class OpenGiftsDeeplink : DeeplinkBase
    {
        public OpenGiftsDeeplink(Dictionary<string, string> parameters) : base(parameters)
        {
        }
    }
}
