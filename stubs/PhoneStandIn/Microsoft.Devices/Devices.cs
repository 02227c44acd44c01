// Stand-in for Microsoft.Devices (VibrateController: printed) and Microsoft.Devices.Sensors
// (Accelerometer: while started, it gets the held tilt once a frame through CurrentValueChanged).
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using PhoneStandIn;

namespace Microsoft.Devices
{
    public sealed class VibrateController
    {
        public static VibrateController Default { get; } = new VibrateController();

        /// <summary>
        /// Unlike the phone's controller, which runs the vibration motor for the given time, this
        /// stub only prints the duration in milliseconds.
        /// </summary>
        public void Start(TimeSpan duration)
        {
            StandInPhone.Print("vibrate: " + duration.TotalMilliseconds + " ms");
        }

        /// <summary>
        /// This stub's Stop does nothing, while the real one ends a running vibration.
        /// </summary>
        public void Stop()
        {
        }
    }
}

namespace Microsoft.Devices.Sensors
{
    public class AccelerometerReading
    {
        public Vector3 Acceleration { get; internal set; }
    }

    public class SensorReadingEventArgs<T> : EventArgs
    {
        public T SensorReading { get; internal set; }
    }

    public sealed class Accelerometer : IDisposable
    {
        internal static readonly List<Accelerometer> Started = new List<Accelerometer>();

        public TimeSpan TimeBetweenUpdates { get; set; }

        public event EventHandler<SensorReadingEventArgs<AccelerometerReading>> CurrentValueChanged;

        public void Start()
        {
            if (!Started.Contains(this)) Started.Add(this);
        }

        public void Stop()
        {
            Started.Remove(this);
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>One reading of the held tilt, as the phone hands it over once a frame.</summary>
        internal void Read(Vector3 acceleration)
        {
            var handler = CurrentValueChanged;
            if (handler == null) return;
            var reading = new AccelerometerReading { Acceleration = acceleration };
            handler(this, new SensorReadingEventArgs<AccelerometerReading> { SensorReading = reading });
        }
    }
}
