namespace Core.Controllers.Infra.Events
{
    /// <summary>
    /// An event dispatched through the controller tree (bubbling to parents or diving to children).
    /// </summary>
    public interface IEvent
    {
    }
}
