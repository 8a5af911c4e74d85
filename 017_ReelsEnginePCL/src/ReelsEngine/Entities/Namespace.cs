namespace ReelsEngine.Entities
{
}
