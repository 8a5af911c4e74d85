namespace BRITEVEX.Shared.GameScript.Models
{
}
