/*
 * Wraps an XNA sound effect with a switch that can mute it; AllowToPlay starts true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using System;

namespace Cylaza.Phone.GameEngine
{
    public class SoundEffect : GameComponent
    {
        private Microsoft.Xna.Framework.Audio.SoundEffect _soundEffect;

        #region Properties
        public bool AllowToPlay { get; set; }

        public Microsoft.Xna.Framework.Audio.SoundEffect TheSoundEffect
        {
            get { return _soundEffect; }
            set 
            {
                if (value == null)
                {
                    throw new ArgumentNullException("SoundEffect");
                }
                _soundEffect = value;
            }
        }
        #endregion

        public SoundEffect()
        {
            AllowToPlay = true;
        }

        public void Play()
        {
            // When AllowToPlay is false the call does nothing. Otherwise TheSoundEffect must have
            // been assigned, since the field starts null and the setter refuses null.
            if (AllowToPlay)
            {
                _soundEffect.Play();
            }
        }
    }
}
