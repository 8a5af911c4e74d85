namespace BRITEVEX.Shared.Wheel.Service
{
}
