using Evtero;
using Evtero.Entities;

namespace BRITEVEX.Machines.Slots.Games.Common.StickyIcons
{
  class StickyIconUtils
  {
    /// <summary>
    /// Фиксированный порядок обновления системы
    /// </summary>
    public const int UpdateOrder = 101;

    /// <summary>
    /// Создает систему. Задаем порядок обновления.
    /// </summary>
    /// <param name="engine">Двигло автомата</param>
    /// <param name="name">Имя системы</param>
    /// <returns>Созданную систему</returns>
    public static AbstractSystem CreateSystem(Engine engine, FastString name)
    {
      var system = new StickyIconSystem(engine, name);
      system.UpdateOrder = UpdateOrder;
      return system;
    }
  }
}
