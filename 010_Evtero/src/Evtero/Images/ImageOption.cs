namespace Evtero.Images
{
    /// <summary>How an image provider decodes a picture; the default asks for the picture as it is stored.</summary>
    public struct ImageOption
    {
    }
}
