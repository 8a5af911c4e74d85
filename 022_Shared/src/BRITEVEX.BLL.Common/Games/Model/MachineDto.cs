/*
 * Raw machine fields, mostly lower-case, plus a validationInfo map from integer keys to
 * expected/actual pairs that the MachineModel constructor interprets.
 */
using System.Collections.Generic;

// ReSharper disable InconsistentNaming
namespace BRITEVEX.Games.API.Model
{
    public class MachineDto
    {
        public int id;
        public string name;
        public bool open;
        public int resourceId;
        public string resourceVersion;
        public string Locale;
        public Dictionary<int, ValidationInfoDto> validationInfo;
    }
}
