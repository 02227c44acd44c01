using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework;
using System;
using System.Windows;
using Microsoft.Devices.Sensors;

namespace Cylaza.Phone.GameEngine
{
    /// <summary>
    /// Moves the target from accelerometer readings in landscape, so positioning happens in the
    /// sensor callback rather than in Move.
    /// </summary>
    public sealed class AccelerationMotivator : Motivator
    {
        //Multiplied with the value changed by the sensor.
        private const double CROSSHAIRS_SPEED = 19;
        //Used for exponetial calculation
        private const double CROSSHAIRS_ACCELERATION = 1.4;
        // We use this as -1 if the device is in LandscapeLeft, otherwise it will be 1.
        private int _orientationCorrection = -1;

        public AccelerationMotivator(Game game, DrawableGameComponent target)
            : base(game, target)
        {}

        /// <summary>
        /// Portrait orientations leave the last landscape correction untouched.
        /// </summary>
        private void OrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            // If the device moved to LandscapeLeft
            if (e.Orientation == PageOrientation.LandscapeLeft)
            {
                _orientationCorrection = -1;
            }
            // If the device moved to LandscapeRight
            else if (e.Orientation == PageOrientation.LandscapeRight)
            {
                _orientationCorrection = 1;
            }
        }

        /// <summary>
        /// The axes are swapped because the device is held in landscape; the sign is kept while the
        /// magnitude grows faster than linearly, e.g. a reading of 0.1 gives (1.9)^1.4, about 2.5
        /// pixels.
        /// </summary>
        private void AccelerometerCurrentValueChanged(object sender, SensorReadingEventArgs<AccelerometerReading> e)
        {
            Vector3 acceleration = e.SensorReading.Acceleration;
            // X is the vertical axis in this case
            float y = (float)(Math.Sign(acceleration.X) * _orientationCorrection * Math.Pow(Math.Abs(acceleration.X * CROSSHAIRS_SPEED), CROSSHAIRS_ACCELERATION));
            // Y is the horizontal axis in this case
            float x = (float)(Math.Sign(acceleration.Y) * _orientationCorrection * Math.Pow(Math.Abs(acceleration.Y * CROSSHAIRS_SPEED), CROSSHAIRS_ACCELERATION));

            // Creating the borders for crosshair position
            int minX = Target.Width / -2;
            // Bounds allow the target to go half its size past each edge so its centre can reach
            // the border.
            int minY = Target.Height / -2;
            int maxX = Game.GamePadBounds.Width - Target.Width / 2;
            int maxY = Game.GamePadBounds.Height - Target.Height / 2;

            // The new position between borders.
            x = MathHelper.Clamp(Target.Position.X + x, minX, maxX);
            y = MathHelper.Clamp(Target.Position.Y + y, minY, maxY);
            Target.Position = new Vector2(x, y);
        }

        /// <summary>
        /// Both handlers are attached here, so calling Initialize more than once subscribes them
        /// again and doubles the movement.
        /// </summary>
        public override void Initialize()
        {
            ((PhoneApplicationFrame)Application.Current.RootVisual).OrientationChanged += OrientationChanged;
            Game.Accelerometer.CurrentValueChanged += AccelerometerCurrentValueChanged;
            base.Initialize();
        }

        public override void Move()
        {
            // Movement is driven by the Accelerometer.
        }
    }
}
