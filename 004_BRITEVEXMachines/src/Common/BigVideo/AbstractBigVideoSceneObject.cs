/*
 * Plays a full-size video whose decoder is loaded for a file name chosen by the subclass.
 * GetPrepareAction returns a sequence: a function action that starts Prepare, then a WaitAction
 * that holds the sequence. Prepare runs SetDecoder through Task.Run and then sets Skip on that
 * wait action, releasing the sequence. Stop halts playback and removes the object from the
 * placeholder node. Unless parameters.IsStop is set, Stop also reloads the decoder for the next
 * play.
 */
using System;
using System.Threading.Tasks;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Content;
using Evtero.Scene.V3;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Games.Common.BigVideo
{
    public abstract class AbstractBigVideoSceneObject : VideoSceneObjectWithDynamicDecoder, IBigVideoObject
    {
        private const string PlaceholderName = "placeholder";
        
        protected readonly ContainerNode VideoPlaceholder;

        /// <summary>
        /// Truncates the base Duration to int for the interface.
        /// </summary>
        int IBigVideoObject.Duration => (int)Duration;

        private WaitAction _waitAction;

        protected AbstractBigVideoSceneObject(AbstractNode root, IHierarchicContentManager resourceManager)
            : base(root.Game, resourceManager)
        {
            VideoPlaceholder = root.FindById<ContainerNode>(PlaceholderName);
        }

        public AbstractIntervalAction GetPrepareAction(BigVideoParameters parameters)
        {
            // A new wait action is stored on each call, so Prepare releases the one created most
            // recently.
            _waitAction = new WaitAction{Skip = false};

            return new SequenceInterval(
                new FuncIntervalAction(() => Prepare(parameters), true),
                _waitAction);
        }

        private async void Prepare(BigVideoParameters parameters)
        {
            await Task.Run(() => SetDecoder(GetVideoName(parameters)));
            
            if (_waitAction != null)
                _waitAction.Skip = true;
        }

        protected abstract string GetVideoName(BigVideoParameters parameters);

        public virtual void Start(BigVideoParameters parameters)
        {
            Start();
        }

        public virtual void Stop(BigVideoParameters parameters)
        {
            Stop();

            // Removal goes through VideoPlaceholder whenever the object has any parent.
            if (Parent != null)
                VideoPlaceholder.RemoveChild(this);

            if (!parameters.IsStop)
                SetDecoder(GetVideoName(parameters));
        }
    }
}
