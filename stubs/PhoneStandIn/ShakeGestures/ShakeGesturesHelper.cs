// Small working replacement of the outside ShakeGestures library (not served by any registry),
// written from its callers here: while Active it reads the accelerometer and raises ShakeGesture
// with the axis after MinimumRequiredMovesForShake changes of direction of strong acceleration along
// that axis.
using System;
using Microsoft.Devices.Sensors;
using Microsoft.Xna.Framework;

namespace ShakeGestures
{
    public enum ShakeType
    {
        X,
        Y,
        Z
    }

    public class ShakeGestureEventArgs : EventArgs
    {
        public ShakeGestureEventArgs(ShakeType shakeType)
        {
            ShakeType = shakeType;
        }

        public ShakeType ShakeType { get; private set; }
    }

    public sealed class ShakeGesturesHelper
    {
        /// <summary>Acceleration (in g) above which a reading along an axis counts as a strong move.</summary>
        private const double StrongAcceleration = 1.5;
        /// <summary>Readings without a strong move after which the moves counted so far are dropped.</summary>
        private const int QuietReadingsToForget = 10;

        private static readonly ShakeGesturesHelper _instance = new ShakeGesturesHelper();

        private readonly Accelerometer _accelerometer = new Accelerometer();
        private readonly int[] _lastSign = new int[3];
        private readonly int[] _moves = new int[3];
        private int _quietReadings;
        private bool _active;

        private ShakeGesturesHelper()
        {
            MinimumRequiredMovesForShake = 3;
            _accelerometer.CurrentValueChanged += AccelerometerCurrentValueChanged;
        }

        public static ShakeGesturesHelper Instance
        {
            get { return _instance; }
        }

        public int MinimumRequiredMovesForShake { get; set; }

        public event EventHandler<ShakeGestureEventArgs> ShakeGesture;

        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
                if (value) _accelerometer.Start();
                else _accelerometer.Stop();
            }
        }

        private void AccelerometerCurrentValueChanged(object sender, SensorReadingEventArgs<AccelerometerReading> e)
        {
            Vector3 acceleration = e.SensorReading.Acceleration;
            float[] axes = { acceleration.X, acceleration.Y, acceleration.Z };
            bool strong = false;

            for (int axis = 0; axis < axes.Length; axis++)
            {
                if (Math.Abs(axes[axis]) < StrongAcceleration) continue;
                strong = true;
                int sign = Math.Sign(axes[axis]);
                if (_lastSign[axis] != 0 && _lastSign[axis] != sign) _moves[axis]++;
                _lastSign[axis] = sign;

                if (_moves[axis] >= MinimumRequiredMovesForShake)
                {
                    Forget();
                    var handler = ShakeGesture;
                    if (handler != null) handler(this, new ShakeGestureEventArgs((ShakeType)axis));
                    return;
                }
            }

            _quietReadings = strong ? 0 : _quietReadings + 1;
            if (_quietReadings >= QuietReadingsToForget) Forget();
        }

        private void Forget()
        {
            Array.Clear(_lastSign, 0, _lastSign.Length);
            Array.Clear(_moves, 0, _moves.Length);
            _quietReadings = 0;
        }
    }
}
