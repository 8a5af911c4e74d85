/*
 * Loads the offline game-mode templates from bundled JSON resources, once, in the constructor: a
 * start-game response, a spin response, the paylines layout and the spin-generation config. Each
 * response template is first deserialized into its raw network type. It is then converted to the
 * extended type through a provider from MachinesProviderFactory. After loading, the reels of every
 * scripted spin result are rewritten through ReelsProbe.ToLineReel.
 */
using System.IO;
using ApiCommunication.Network;
using SYDENOR.Common.Network;
using ContentSystem.Resources;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.GameMode
{
    public class GameModeConfigProvider
    {
        public readonly StartGameResponseEx StartGameResponse;
        public readonly SpinResponseEx SpinResponse;
        public readonly LinesConfig LinesConfig;
        public readonly SpinGenerationConfig SpinGenerationConfig;

        public GameModeConfigProvider(ResourceFactory resourceFactory, MachinesProviderFactory providerFactory, IDtoFormatter dtoFormatter)
        {
            StartGameResponse = InitResponse<NreStartGameResponse, StartGameResponseEx>("GameMode/starttemplate.json", resourceFactory, dtoFormatter, providerFactory);
            SpinResponse = InitResponse<NreSpinResponse, SpinResponseEx>("GameMode/bettemplate.json", resourceFactory, dtoFormatter, providerFactory);
            LinesConfig = DeserializeJson<LinesConfig>("GameMode/linesconfig.json", resourceFactory, dtoFormatter);
            SpinGenerationConfig = DeserializeJson<SpinGenerationConfig>("GameMode/spinconfig.json", resourceFactory, dtoFormatter);

            // Runs after deserialization, so the rest of the code sees reels in the form
            // ToLineReel produces. A null results array makes this foreach throw.
            foreach (var spinResult in SpinGenerationConfig.results)
            {
                spinResult.reels = ReelsProbe.ToLineReel(spinResult.reels);
            }
        }

        private static T DeserializeJson<T> (string path, ResourceFactory resourceFactory, IDtoFormatter dtoFormatter)
        {
            // The stream and the reader are both disposed when reading ends, including when
            // deserialization throws.
            using (var stream = resourceFactory.OpenStream(path))
            using (var reader = new StreamReader(stream))
            {
                var str = reader.ReadToEnd();
                return (T)dtoFormatter.Deserialize(typeof(T), str);
            }
        }
 
        /// <summary>
        /// Two-stage load: TRaw fixes the JSON shape, and TEx is the type handed to callers.
        /// </summary>
        private static TEx InitResponse<TRaw, TEx>(string path, ResourceFactory resourceFactory, IDtoFormatter dtoFormatter, MachinesProviderFactory providerFactory)
        {
            var rawData = DeserializeJson<TRaw>(path, resourceFactory, dtoFormatter);
            
            return Convert<TRaw, TEx>(rawData, providerFactory);
        }

        private static TOut Convert<TIn, TOut>(TIn data, MachinesProviderFactory providerFactory)
        {
            var provider = providerFactory.GetProvider<TIn, TOut>();
            return provider.ConvertObject(data);
        }
    }
}
