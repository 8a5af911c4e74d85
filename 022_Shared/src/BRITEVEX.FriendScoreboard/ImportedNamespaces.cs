namespace BRITEVEX.Friends.API.Model
{
}
