namespace ReelsEngine.API.DynamicStructures
{
}
