namespace Evtero.Models
{
    /// <summary>Base of the models a scene node carries (transform, color correction).</summary>
    public abstract class AbstractModel
    {
    }
}
