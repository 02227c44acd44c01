using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Cylaza.Phone.GameEngine
{
    /// <summary>
    /// A visual object able to handle animating 2D textures.
    /// </summary>
    public class Animation2D : DrawableGameComponent
    {
        /// <summary>
        /// Zero-based index of the frame within the horizontal strip.
        /// </summary>
        private int _currentFramePosition;

        // Holds the current animation timing
        private int _startTime;

        // This contains the image asset, which is a horizontal strip of animation frames
        private Texture2D _texture;
        private Rectangle _currentFrame = new Rectangle();
        private Rectangle _scaledFrameSize = new Rectangle();

        private int _frameTime;
        private int _frameCount;
        private bool _looping = true;
        private Color _color = Color.White;

        /// <summary>
        /// Création d'un objet graphic animé.
        /// </summary>
        /// <param name="game">Le jeu dans lequelle va résider l'objet.</param>
        public Animation2D(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Copy constructor used by Clone; values go through the property setters, so an invalid
        /// source throws.
        /// </summary>
        protected Animation2D(Animation2D copy) : base(copy)
        {
            CopyValues(copy);
        }

        #region Properties

        /// <summary>
        /// Gets or sets the texture used for this animation.
        /// This is an horitontal texture containig all individual frames.
        /// </summary>
        public Texture2D Texture
        {
            get { return _texture; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Texture");
                }
                _texture = value;
            }
        }

        /// <summary>
        /// How often to refresh the current frame.
        /// For 60 fps use 1000 / 60 = 16.
        /// </summary>
        public int FrameTime
        {
            get { return _frameTime; }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("FrameTime", "The value should be greater then 0.");
                }
                _frameTime = value;
            }
        }
        /// <summary>
        /// Number of equal-width frames in the strip; the last index is FrameCount - 1.
        /// </summary>
        public int FrameCount
        {
            get { return _frameCount; }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("FrameCount", "The value should be greater then 0.");
                }
                _frameCount = value;
            }
        }
        public bool Looping
        {
            get { return _looping; }
            set { _looping = value; }
        }

        #endregion

        #region Non_Public_Methods

        /// <summary>
        /// Copy all the values from the passed animation.
        /// </summary>
        /// <param name="copy">The animation to copy the values from.</param>
        private void CopyValues(Animation2D copy)
        {
            // Assigning through setters reruns their checks, so a zero frame count or time, or a
            // null texture, throws here.
            Active = copy.Active;
            Color = copy._color;
            _currentFramePosition = copy._currentFramePosition;
            FrameCount = copy._frameCount;
            FrameTime = copy._frameTime;
            Looping = copy._looping;
            Position = copy.Position;
            Texture = copy._texture;
            Scale = copy.Scale;
            Height = copy.Height;
            Width = copy.Width;
        }

        /// <summary>
        /// Calculate where in the image asset we need to clip out for the
        /// current animation frame.
        /// </summary>
        private void CalculateFramePosition()
        {
            int currentPositionX = (int)this.Position.X;
            int currentPositionY = (int)this.Position.Y;
            // Destination rectangle on screen, at the object's position and scaled size.
            _scaledFrameSize = new Rectangle(currentPositionX, currentPositionY, ScaledWidth, ScaledHeight);

            // Source rectangle; with Width 32 frame 3 starts at x 96 in the strip.
            currentPositionX = _currentFramePosition * Width;
            currentPositionY = 0;
            _currentFrame = new Rectangle(currentPositionX, currentPositionY, Width, Height);
        }

        /// <summary>
        /// Move the current frame over one animation frame in 
        /// the image asset.
        /// </summary>
        private void IncrementCurrentFramePosition()
        {
            _currentFramePosition++;
            // Equality works because the index only grows by one from zero; a non-looping
            // animation deactivates on its final step and is not drawn again.
            if (_currentFramePosition == _frameCount)
            {
                if (_looping)
                {
                    _currentFramePosition = 0;
                }
                else
                {
                    Active = false;
                }
            }
        }

        /// <summary>
        /// Reruns the setter checks on the object's own values by copying it onto itself.
        /// </summary>
        private void Validate()
        {
            CopyValues(this);
        }

        #endregion

        #region Overridden Members

        /// <summary>
        /// Reset so the animation restarts from its first frame; throws if the required values were
        /// never set.
        /// </summary>
        public override void Initialize()
        {
            _startTime = 0;
            _currentFramePosition = 0;
            Validate();
        }

        /// <summary>
        /// Update the current animation.
        /// </summary>
        /// <param name="gameTime">Paused, Elapsed time.</param>
        public override void Update(int gametime)
        {
            if (Active)
            {
                // Handle for when the animation is initialized and the gametime is zero or less then frame time but a whole cycle has been played
                if (gametime > _startTime + _frameTime)
                {
                    IncrementCurrentFramePosition();
                    _startTime = gametime;
                }

                // We need to update the clipping regardless of whether
                // we have changed frames or not, because the characer sprite 
                // might have been moved.
                CalculateFramePosition();
            }
        }

        /// <summary>
        /// Drawing...
        /// </summary>
        /// <param name="gameTime">Paused, Elapsed time.</param>
        public override void Draw(int gameTime)
        {
            if (Active)
            {
                Game.SpriteBatch.Draw(_texture, _scaledFrameSize, _currentFrame, _color);
            }
        }

        public override GameComponent Clone()
        {
            return new Animation2D(this);
        }

        #endregion
    }
}
