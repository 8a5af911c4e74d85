namespace ReelsEngine.View
{
}
