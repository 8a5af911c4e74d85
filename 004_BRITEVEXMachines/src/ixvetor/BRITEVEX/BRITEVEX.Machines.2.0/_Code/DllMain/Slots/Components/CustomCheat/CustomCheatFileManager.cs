/*
 * Loads and saves custom reel layouts as JSON in customCheat.json inside the given directory. Read
 * appends each stored layout to CustomCheatConfig and makes the flagged one active. Save writes
 * only the layout entries of AllConfigs, with IsActive set on the entry at ActiveIndex.
 */
using System.Collections.Generic;
using System.IO;
using Evtero;
using Newtonsoft.Json;
using BRITEVEX.Shared.API.Model.Game;
using SyncPclStorage;

namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    internal class CustomCheatFileManager
    {
        private readonly IDirectory _gameDir;
        public CustomCheatFileManager(IDirectory gameDirectory)
        {
            _gameDir = gameDirectory;
        }

        public void Read()
        {
            var file = _gameDir.File("customCheat.json");
            if (file.Exists)
            {
                List<CustomCheatConfigDto> viewReestCheats;
                using (var stream = file.Open(SyncFileMode.Open))
                using (var reader = new StreamReader(stream))
                using (var jsonReader = new JsonTextReader(reader))
                {
                    var serializer = JsonSerializer.CreateDefault();
                    viewReestCheats = serializer.Deserialize<List<CustomCheatConfigDto>>(jsonReader);
                }
                // A file holding a JSON null leaves the configs unchanged.
                if(viewReestCheats == null) return;
                for (var i = 0; i < viewReestCheats.Count; i++)
                {
                    CustomCheatConfig.AddConfig(viewReestCheats[i].ViewReels, SpinCheat.CustomSlotViewReelsLayouts);
                    // SetActiveConfig(i) uses the position in the file list, which matches the
                    // config index only if AllConfigs was empty before Read. If several entries
                    // are flagged, the last one wins.
                    if (viewReestCheats[i].IsActive)
                        CustomCheatConfig.SetActiveConfig(i);
                }
            }
        }

        public void Save()
        {
            var reels = new List<CustomCheatConfigDto>();
            for (int i = 0; i < CustomCheatConfig.AllConfigs.Count; i++)
            {
                // Configs that are not layouts are skipped, so they are never written. If one of
                // them is active, no saved entry is flagged.
                if (CustomCheatConfig.AllConfigs[i].Item2 == SpinCheat.CustomSlotViewReelsLayouts)
                {
                    var r = new CustomCheatConfigDto
                    {
                        ViewReels = CustomCheatConfig.AllConfigs[i].Item1,
                        IsActive = i == CustomCheatConfig.ActiveIndex
                    };
                    reels.Add(r);
                }
            }
            var file = _gameDir.File("customCheat.json");
            // Create mode replaces any existing file, and disposing the writer closes the
            // underlying stream.
            using (var stream = new StreamWriter(file.Open(SyncFileMode.Create)))
            {
                var serializer = JsonSerializer.CreateDefault();
                serializer.Serialize(stream, reels.ToArray());
            }
        }
    }
}
