/*
 * Models one game mania per machine and guid, reads it from JSON, and keeps a dictionary of
 * per-machine arrays in step with adds and removes. The converter only reads, building each model
 * from the keys "machine", "expiry" and "guid". The repository changes its dictionary through the
 * extension methods, which key entries by MachineId and tell them apart by Guid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Evtero.Ext;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRITEVEX.Shared.Promotion.GameMania 
{

    [JsonConverter(typeof(GameManiaModelConverter))]
    public class GameManiaModel
    {
        public int MachineId;
        public DateTime Expiration;
        public string Guid;
    }

    public class GameManiaModelConverter : JsonConverter
    {
        /// <summary>
        /// Loads the whole JSON object first so the keys can be read in any order; expiry arrives
        /// as a long and ToDateTime turns it into a DateTime.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jo = JObject.Load(reader);
            return new GameManiaModel
            {
                MachineId = jo.Value<int>("machine"),
                Expiration = jo.Value<long>("expiry").ToDateTime(),
                Guid = jo.Value<string>("guid")
            };
        }

        /// <summary>
        /// Matches only types derived from GameManiaModel; GameManiaModel itself reaches ReadJson
        /// through the attribute on its declaration.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType.GetTypeInfo().IsSubclassOf(typeof(GameManiaModel));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// False makes the serializer write these models with its default handling, so
        /// serialization does not reach WriteJson.
        /// </summary>
        public override bool CanWrite
        {
            get { return false; }
        }
    }

    public static class GameManiaModelExt
    {
        /// <summary>
        /// Appends gm to its machine's array unless an entry with the same Guid is already there,
        /// and returns whether the dictionary changed. Example: machine 5 holding [A] becomes [A,
        /// B] when B is added, returning true; adding A again returns false.
        /// </summary>
        public static bool AddToDictionary(this GameManiaModel gm, Dictionary<int, GameManiaModel[]> gameManias)
        {
            var result = false;
            if (gameManias.TryGetValue(gm.MachineId, out var gmOnMachine))
            {
                if (gmOnMachine.All(m => m.Guid != gm.Guid))
                {
                    gameManias[gm.MachineId] = gmOnMachine.Concat(new[] { gm }).ToArray();
                    result = true;
                }
            }
            else
            {
                gameManias.Add(gm.MachineId, new[] { gm });
                result = true;
            }

            return result;
        }

        /// <summary>
        /// A machine whose last entry is removed loses its key rather than keeping an empty array,
        /// which is what IsActive depends on. Example: [A, B] minus A leaves [B]; then removing B
        /// drops the key.
        /// </summary>
        public static bool RemoveFromDictionary(this GameManiaModel gm, IDictionary<int, GameManiaModel[]> gameManias)
        {
            var result = false;

            if (!gameManias.TryGetValue(gm.MachineId, out var gmOnMachine) || !gmOnMachine.Any(m => m.Guid == gm.Guid))
            {
                return result;
            }

            gameManias.Remove(gm.MachineId);
            var newArray = gmOnMachine.Where(m => m.Guid != gm.Guid).ToArray();
            if (newArray.Length > 0)
            {
                gameManias.Add(gm.MachineId, newArray);
            }
            result = true;

            return result;
        }
    }
}
