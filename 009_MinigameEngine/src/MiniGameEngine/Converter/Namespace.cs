namespace MiniGameEngine.Converter
{
}
