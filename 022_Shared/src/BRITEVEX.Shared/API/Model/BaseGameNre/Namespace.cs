namespace BRITEVEX.Shared.API.Model.BaseGameNre
{
}
