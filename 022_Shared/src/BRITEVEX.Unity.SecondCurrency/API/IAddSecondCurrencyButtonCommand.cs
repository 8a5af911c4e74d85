/*
 * Command contract run with a controller and the ContainerNode placeholder meant for the button.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.SecondCurrency.API
{
    public interface IAddSecondCurrencyButtonCommand
    {
        void Execute(IControllerBase controller, ContainerNode buttonPlaceholder);
    }
}
