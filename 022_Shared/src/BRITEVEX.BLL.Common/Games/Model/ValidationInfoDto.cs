// ReSharper disable InconsistentNaming
namespace BRITEVEX.Games.API.Model
{
    /// <summary>
    /// Expected and actual strings that MachineModel parses according to the validation key.
    /// </summary>
    public class ValidationInfoDto
    {
        public string expected;
        public string actual;
    }
}
