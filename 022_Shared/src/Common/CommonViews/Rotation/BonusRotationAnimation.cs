/*
 * Spins a wheel node through acceleration, constant speed, braking to a requested angle and an
 * optional backward bounce, all driven by the game's frame pulse. The constructor subscribes
 * FramePulsate, so Dispose must be called to detach it. Run picks a direction and starts the spin.
 * Stop records the target and returns a task that completes once the wheel comes to rest. Each
 * frame, Update derives the phase from elapsed time and the stop request, GetNewValue computes the
 * next angle for that phase, and SetValue applies it to the wheel and the counter-rotated
 * delimiter nodes and raises WheelUpdate.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Utils;
using Evtero.Utils.Tweeners;

namespace BRITEVEX.CommonViews.Rotation
{
    public class BonusRotationAnimation : IDisposable
    {
        private const int FullCircleDegrees = 360;

        private readonly Game _game;
        private readonly AbstractNode _wheel;
        private readonly IEnumerable<AbstractNode> _delimeters;

        public float MinTotalRotationDuration { get; set; }

        public float MaxVelocity { get; set; }

        public float AccelerationDuration { get; set; }

        public float BrakingDurationMultiplier { get; set; }

        public float RotationsBeforeStop { get; set; }

        public float BounceDelta { get; set; }
        public float BounceVelocity { get; set; }

        private float _brakingDuration = 3000;

        public event Action<float, float, float> WheelUpdate = (a, b, c) => {};
        public event Action<float, float, float> OnWheelDecelerationUpdate = (a, b, c) => {};
        public event Action WheelStop = () => {};

        private float _elapsed;

        private RotationPhase _currentPhase;
        private WheelSpinDirection _wheelSpinDirection;

        private bool _stop;
        private float _endValue;
        private float _finalEndValue;

        private float _brakeDelta;
        private float _brakingAccum;
        private float _brakeStartAngle;

        private float _velocity;

        /// <summary>
        /// Set only by Stop and cleared when the Stop phase is entered, so WheelStop fires only for
        /// spins that were asked to stop.
        /// </summary>
        private TaskCompletionSource<Unit> _stopTaskCompletionSource;
        private float _wheelAngle;

        public BonusRotationAnimation(Game game, AbstractNode wheel, IEnumerable<AbstractNode> delimeters)
        {
            _game = game;
            _wheel = wheel;
            _delimeters = delimeters;

            _game.FramePulse.FramePulsate += FramePulsate;

            _currentPhase = RotationPhase.Stop;
            _wheelSpinDirection = WheelSpinDirection.Clockwise;

            MinTotalRotationDuration = 6000;
            MaxVelocity = 0.36f;
            AccelerationDuration = 2000;
            BrakingDurationMultiplier = 3;
            RotationsBeforeStop = 2;
            BounceVelocity = 0;
            BounceDelta = 0;
        }

        //Wheel angle <-> 360, because the wheel rotates in two directions
        private float WheelAngle
        {
            get { return _wheelAngle; }
            set
            {
                _wheelAngle = value;
                _wheel.TransformModel.Angle = _wheelAngle * GetWheelDirectionMultiplier();
            }
        }

        private RotationPhase CurrentPhase
        {
            get { return _currentPhase; }
            set
            {
                if (_currentPhase == value)
                    return;

                _currentPhase = value;

                switch (_currentPhase)
                {
                    case RotationPhase.Braking:

                        var wheelAngle = Get360BasedAngle(WheelAngle);
                        // Worked example: Stop(90) gives _endValue 270, and with
                        // RotationsBeforeStop 2 the final value is 270 + 720 = 990. BounceDelta is
                        // then added on top, so braking overshoots by that much. If the wheel is
                        // at 1500 (60 after the modulo), _brakeDelta is 990 - 60 = 930. With the
                        // defaults, braking lasts 3 * 930 / 0.36 = 7750 time units, so longer
                        // distances brake for longer.
                        _finalEndValue = _endValue + RotationsBeforeStop * FullCircleDegrees;
                        _endValue = _finalEndValue + BounceDelta;
                        _brakingAccum = 0;
                        _brakeStartAngle = WheelAngle;
                        _brakeDelta = _endValue - wheelAngle;
                        _brakingDuration = BrakingDurationMultiplier * _brakeDelta / MaxVelocity;
                        break;
                    case RotationPhase.Stop:

                        // Only spins ended through Stop complete a task and raise WheelStop here.
                        if (_stopTaskCompletionSource != null)
                        {
                            WheelStop();
                            _stopTaskCompletionSource.SetResult(Unit.Nothing);
                            _stopTaskCompletionSource = null;
                        }
                        break;
                }
            }
        }

        public void SetStartWheelAngle(float angle)
        {
            WheelAngle = angle;
        }

        public void Run(WheelSpinDirection spinDirection = WheelSpinDirection.Clockwise)
        {
            _wheelSpinDirection = spinDirection;
            // If the phase is already Acceleration, the setter returns early and nothing else
            // changes.
            CurrentPhase = RotationPhase.Acceleration;
        }

        public void Reset()
        {
            _elapsed = 0;
            // Assigns the backing field instead of CurrentPhase, so no WheelStop is raised and any
            // pending stop task is not completed.
            _currentPhase = RotationPhase.Stop;
            WheelAngle = 0;

            foreach (var item in _delimeters)
            {
                item.TransformModel.Angle = 0;
            }
        }

        public Task Stop(float angle)
        {
            _stopTaskCompletionSource = new TaskCompletionSource<Unit>();

            _stop = true;
            // The target is measured back from a full turn: 90 gives 270, 450 also gives 270, and
            // 0 gives 360. Braking does not start here; Update switches to it once the minimum
            // total duration has passed.
            _endValue = FullCircleDegrees - angle % FullCircleDegrees;

            return _stopTaskCompletionSource.Task;
        }

        private void FramePulsate(float frameTime)
        {
            if (CurrentPhase != RotationPhase.Stop)
            {
                var elapsed = _elapsed + frameTime;
                // Update receives the elapsed time before this frame is added, so the first frame
                // after Run is evaluated at 0.
                Update(_elapsed, frameTime);
                _elapsed = elapsed;
            }
            else if (CurrentPhase == RotationPhase.Stop)
            {
                // Elapsed time restarts at zero while stopped, so the next Run begins with a fresh
                // acceleration.
                _elapsed = 0;
            }
        }

        private void Update(float elapsedTime, float lastUpdateTime)
        {
            // The phase is rechecked in this order every frame. Acceleration lasts while elapsed
            // time is within AccelerationDuration. Constant speed lasts until
            // MinTotalRotationDuration has passed and Stop has been called. Braking lasts until
            // the braking time is used up, and the bounce lasts while overshoot remains.
            if (elapsedTime <= AccelerationDuration)
            {
                CurrentPhase = RotationPhase.Acceleration;
            }
            else if (elapsedTime < MinTotalRotationDuration || !_stop)
            {
                CurrentPhase = RotationPhase.Rotation;
            }
            else if (_stop && _brakingAccum <= _brakingDuration)
            {
                CurrentPhase = RotationPhase.Braking;
            }
            else if (_endValue - _finalEndValue > 0)
            {
                CurrentPhase = RotationPhase.StopBounce;
            }
            else
            {
                CurrentPhase = RotationPhase.Stop;
                // Clearing the request and the braking time lets a later Run spin freely until the
                // next Stop call.
                _stop = false;
                _brakingAccum = 0;
            }
            
            SetValue(GetNewValue(elapsedTime, lastUpdateTime));
        }

        private float GetNewValue(float elapsedtime, float lastupdatetime)
        {
            switch (CurrentPhase)
            {
                case RotationPhase.Acceleration:
                {
                        // The angle step per frame is MaxVelocity scaled by the frame time and by
                        // the eased fraction of the acceleration time already used.
                        var velocity = MaxVelocity * lastupdatetime * Quad.EaseInOnUnitInterval(elapsedtime / AccelerationDuration);
                        _velocity = velocity;
                        return WheelAngle + velocity;
                }
                case RotationPhase.Rotation:
                {
                    var velocity = MaxVelocity * lastupdatetime;
                    _velocity = velocity;
                    return WheelAngle + velocity;
                }
                case RotationPhase.Braking:
                {
                    // Speed falls with the eased fraction of braking time used. The clamp stops
                    // the wheel at the braking start angle plus _brakeDelta, which matches the
                    // target modulo 360: 1500 + 930 = 2430, which is 270 after the modulo.
                    var velocity = MaxVelocity * lastupdatetime * (1 - Quad.EaseOutOnUnitInterval(_brakingAccum / _brakingDuration));
                    var brakeValue = WheelAngle + velocity;
                    _brakingAccum += lastupdatetime;
                    _velocity = velocity;
					// This event gets the angle before the new value is applied, while WheelUpdate
					// gets it after.
					OnWheelDecelerationUpdate(WheelAngle, _velocity, CurrentPhase != RotationPhase.Braking ? -1 : _brakingDuration - _brakingAccum);
                    return MathHelper.Clamp(brakeValue, 0, _brakeStartAngle + _brakeDelta);
                }
                case RotationPhase.StopBounce:
                {
                    // Moves backward by a fixed BounceVelocity per frame, not scaled by frame
                    // time, until _endValue no longer exceeds _finalEndValue: BounceDelta 6 with
                    // BounceVelocity 2 takes three frames.
                    _endValue -= BounceVelocity;
                    return WheelAngle - BounceVelocity;
                }
                case RotationPhase.Stop:
                {
                    _velocity = 0;
                    return WheelAngle;
                }
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void SetValue(float value)
        {
            WheelAngle = value;

            // Delimiters turn opposite to the stored angle, with no direction multiplier: a wheel
            // value of 450 sets them to 270.
            var delimeterAngle = FullCircleDegrees - value % FullCircleDegrees;
            foreach (var item in _delimeters)
            {
                item.TransformModel.Angle = delimeterAngle;
            }

            // The third argument is the remaining braking time, or -1 outside braking.
            WheelUpdate(WheelAngle, _velocity, CurrentPhase != RotationPhase.Braking ? -1 : _brakingDuration - _brakingAccum);
        }

        public static float Get360BasedAngle(float angle)
        {
            // The C# remainder keeps the sign of the dividend, so -30 stays -30 and 750 becomes
            // 30.
            return angle % FullCircleDegrees;
        }

        private int GetWheelDirectionMultiplier()
        {
            return _wheelSpinDirection == WheelSpinDirection.Clockwise ? 1 : -1;
        }

        public void Dispose()
        {
            // Detaches the handler added in the constructor; without this the frame pulse keeps
            // calling this instance.
            _game.FramePulse.FramePulsate -= FramePulsate;
        }

        private enum RotationPhase
        {
            Acceleration,
            Rotation,
            Braking,
            StopBounce,
            Stop
        }
    }
}
