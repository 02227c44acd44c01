// Stand-in for XNA's audio, media and touch on the phone: SoundEffect.Play is printed, MediaPlayer
// knows whether another app plays music, and TouchPanel hands over the taps the host queues while
// the enabled gestures allow taps.
using System;
using System.Collections.Generic;
using PhoneStandIn;

namespace Microsoft.Xna.Framework.Audio
{
    public class SoundEffect : IDisposable
    {
        public string Name { get; internal set; }

        public bool Play()
        {
            StandInPhone.Print("sound: " + Name);
            return true;
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public static class MediaPlayer
    {
        /// <summary>Whether another app plays music; only a test says so.</summary>
        internal static bool OtherAppPlaysMusic;

        public static bool GameHasControl
        {
            get { return !OtherAppPlaysMusic; }
        }

        public static void Stop()
        {
            if (OtherAppPlaysMusic) StandInPhone.Print("music stopped");
            OtherAppPlaysMusic = false;
        }
    }
}

namespace Microsoft.Xna.Framework.Input.Touch
{
    [Flags]
    public enum GestureType
    {
        None = 0,
        Tap = 1,
        DoubleTap = 2,
        Hold = 4,
        HorizontalDrag = 8,
        VerticalDrag = 16,
        FreeDrag = 32,
        Pinch = 64,
        Flick = 128,
        DragComplete = 256,
        PinchComplete = 512
    }

    public struct GestureSample
    {
        public GestureSample(GestureType gestureType, Vector2 position) : this()
        {
            GestureType = gestureType;
            Position = position;
        }

        public GestureType GestureType { get; private set; }

        public Vector2 Position { get; private set; }
    }

    public static class TouchPanel
    {
        private static readonly Queue<GestureSample> Gestures = new Queue<GestureSample>();

        public static GestureType EnabledGestures { get; set; }

        public static bool IsGestureAvailable
        {
            get { return Gestures.Count > 0; }
        }

        public static GestureSample ReadGesture()
        {
            return Gestures.Dequeue();
        }

        /// <summary>The host's tap on the game screen; ignored while taps are not enabled.</summary>
        internal static bool QueueTap()
        {
            if ((EnabledGestures & GestureType.Tap) == 0) return false;
            Gestures.Enqueue(new GestureSample(GestureType.Tap, new Vector2(400, 240)));
            return true;
        }

        internal static void Clear()
        {
            Gestures.Clear();
            EnabledGestures = GestureType.None;
        }
    }
}
