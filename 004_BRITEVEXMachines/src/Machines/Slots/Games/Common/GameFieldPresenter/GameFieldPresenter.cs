/*
 * Front for animating icon overlays on a game field. It owns a GameFieldModel and a
 * GameFieldActionSource built over the same model and holder, and passes most requests to the
 * action source, which returns them as interval actions for a caller to play. Only Init acts at
 * once; Dispose itself is deferred into an action.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.Resource;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter
{
    public class GameFieldPresenter
    {
        readonly GameFieldModel _gameFieldModel;
        readonly GameFieldActionSource _gameFieldActionSource;

        public GameFieldPresenter(PositionOnReelsDto positionOnReelsDto, ContainerNode holder, IReferenceResourceProvider resourceProvider)
        {
            // Both objects share this model, so actions from the source work on the same cached
            // overlays.
            _gameFieldModel = new GameFieldModel(positionOnReelsDto, holder,resourceProvider);
            _gameFieldActionSource = new GameFieldActionSource(_gameFieldModel, holder);
        }       

        public void Init()
        {
            // Must run before the returned actions can show anything, because it attaches the
            // render object to the holder.
            _gameFieldModel.Init();
        }

        public AbstractIntervalAction Show(string key, IIconLocation iconLocation)
        {
            return _gameFieldActionSource.Show(key, iconLocation);
        }

        public AbstractIntervalAction ShowReset(string key, IIconLocation iconLocation)
        {
            return _gameFieldActionSource.ShowReset(key, iconLocation);
        }

        public AbstractIntervalAction Hide(IIconLocation iconLocation)
        {
            return _gameFieldActionSource.Hide(iconLocation);
        }

        public AbstractIntervalAction HideAll()
        {
            return _gameFieldActionSource.HideAll();
        }      

        public AbstractIntervalAction PlayAll(string key, string stateName)
        {
            return _gameFieldActionSource.PlayAll(key, stateName);
        }

        public AbstractIntervalAction PlayAndWaitAll(string key, string stateName)
        {
            return _gameFieldActionSource.PlayAndWaitAll(key, stateName);
        }

        public AbstractIntervalAction Dispose()
        {
            // The model is disposed only when the returned action runs, not when this method is
            // called.
            return new FuncIntervalAction(() => _gameFieldModel.Dispose());
        }

        public AbstractIntervalAction MoveToPinCenter(string key, IIconLocation iconLocation, ContainerNode destinationObject, int duration)
        {
            return _gameFieldActionSource.MoveToPinCenter(key, iconLocation, destinationObject, duration);
        }

        public AbstractIntervalAction MoveToPinCenter(string key, IIconLocation iconLocation, ContainerNode destinationObject, float duration)
        {
            // The float duration is truncated toward zero, so 1.9 becomes 1.
            return MoveToPinCenter(key, iconLocation, destinationObject, (int)duration);
        }

        public AbstractIntervalAction MoveToPosition(string key, IIconLocation iconLocation, Vector2D destinationPosition, int duration)
        {
            return _gameFieldActionSource.MoveToPosition(key, iconLocation, destinationPosition, duration);
        }

        public AbstractIntervalAction BezierMoveAction(string key, IIconLocation iconLocation, AbstractNode destinationObject, int duration, Vector2D firstPointParams)
        {
            // Vector2D.Infinity is passed as the second control point when none is given.
            return BezierMoveAction(key, iconLocation, destinationObject, duration, firstPointParams, Vector2D.Infinity);
        }

        public AbstractIntervalAction BezierMoveAction(string key, IIconLocation iconLocation, AbstractNode destinationObject, int duration, Vector2D firstPointParams, Vector2D secondPointParams)
        {
            return _gameFieldActionSource.BezierMoveAction(key, iconLocation, destinationObject, duration, firstPointParams, secondPointParams);
        }
    }
}
