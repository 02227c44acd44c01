/*
 * Base for game objects drawn from named animations and textures and moved by an optional
 * Motivator. Initialize fills the dictionaries from the CreateAnimations, CreateTextures and
 * CreateSoundEffects callbacks. It then sizes the object from the animation stored under
 * ActiveAnimationName and builds a fresh motivator. Each Update moves the object, then moves every
 * animation and texture to its position and updates it; Draw draws all animations and then all
 * textures. The ActiveAnimation and ActiveTexture setters store clones under fixed keys and turn
 * the objects passed in off, and DetectCollision compares bounding rectangles.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Cylaza.Phone.GameEngine
{
  /// <summary>
  /// The CreateAnimations method is called during the Initialize method. 
  /// </summary>
  public class VisualObject : DrawableGameComponent
  {
    #region Fields

    /// <summary>
    /// Dictionary keys kept for the current animation and texture; a callback can put entries under
    /// them directly, and Initialize then sizes the object from that animation.
    /// </summary>
    public const string ActiveAnimationName = "_ActiveAnimation";
    public const string ActiveTextureName = "_ActiveTexture";

    /// <summary>
    /// Kept at 0 or above by the Health setter.
    /// </summary>
    private int _health;

    #endregion Fields

    #region Constructors

    public VisualObject()
    {
      this.Color = Color.White;
      this.Position = new Vector2(0, 0);
      this.Animations = new Dictionary<string, Animation2D>();
      this.Textures = new Dictionary<string, Texture2D>();
    }

    /// <summary>
    /// Initializes a new instance of the VisualObject class.
    /// </summary>
    public VisualObject(Game game)
      : base(game)
    {
      this.Color = Color.White;
      this.Position = new Vector2(0, 0);
      this.Animations = new Dictionary<string, Animation2D>();
      this.Textures = new Dictionary<string, Texture2D>();
    }

    /// <summary>
    /// The copy shares the Animations and Textures dictionaries and the Motivator with the source,
    /// so changes through one object show in the other. Colour and position come from the base
    /// copy.
    /// </summary>
    protected VisualObject(VisualObject copy)
      : base(copy)
    {
      this.Animations = copy.Animations;
      // The shared Motivator keeps moving the Target it was built with, not the copy.
      this.Motivator = copy.Motivator;
      this.Health = copy.Health;
      this.ScoreValue = copy.ScoreValue;
      this.Textures = copy.Textures;
    }

    #endregion Constructors

    #region Properties

    public Animation2D ActiveAnimation
    {
      get
      {
        if (this.Animations.ContainsKey(ActiveAnimationName))
        {
          return this.Animations[ActiveAnimationName];
        }

        return null;
      }
      // The stored value is a clone, replacing and disposing an earlier one. The object passed in is
      // turned off and only the clone is drawn. Setting null removes and disposes the current clone.
      set
      {
        if (value != null)
        {
          Animation2D copy = (Animation2D)value.Clone();

          if (this.Animations.ContainsKey(ActiveAnimationName))
            this.Animations[ActiveAnimationName].Dispose();
          this.Animations[ActiveAnimationName] = copy;
          copy.Active = true;

          value.Active = false;
        }
        else
        {
          if (this.Animations.ContainsKey(ActiveAnimationName))
          {
            Animation2D animation = this.Animations[ActiveAnimationName];
            this.Animations.Remove(ActiveAnimationName);
            animation.Dispose();
          }
        }
      }
    }

    public Texture2D ActiveTexture
    {
      get
      {
        if (this.Textures.ContainsKey(ActiveTextureName))
        {
          return this.Textures[ActiveTextureName];
        }

        return null;
      }
      // Stores a clone under ActiveTextureName and turns the passed-in texture off. Null removes
      // the clone and disposes it, which also disposes the XNA texture it shares with its source.
      set
      {
        if (value != null)
        {
          Texture2D copy = (Texture2D)value.Clone();

          this.Textures[ActiveTextureName] = copy;
          copy.Active = true;

          value.Active = false;
        }
        else
        {
          if (this.Textures.ContainsKey(ActiveTextureName))
          {
            Texture2D texture = this.Textures[ActiveTextureName];
            this.Textures.Remove(ActiveTextureName);
            texture.Dispose();
          }
        }
      }
    }

    public Dictionary<string, Animation2D> Animations { get; protected set; }

    public Motivator Motivator { get; set; }

    public Dictionary<string, Texture2D> Textures { get; private set; }

    /// <summary>
    /// Null until CreateSoundEffects returns a dictionary, because the constructors create none.
    /// </summary>
    public Dictionary<string, SoundEffect> SoundEffects { get; private set; }

    public int ScoreValue { get; set; }

    public int Health
    {
      get
      {
        return _health;
      }
      set
      {
        // Negative values are stored as 0: setting -5 gives Health 0.
        if (value < 0)
          _health = 0;
        else
          _health = value;
      }
    }

    #endregion Properties

    #region Virtuals and Abstracts

    /// <summary>
    /// The content loader callback.
    /// </summary>
    protected virtual Dictionary<string, Texture2D> CreateTextures()
    {
      // Returning null keeps the empty dictionary made by the constructor.
      return null;
    }

    /// <summary>
    /// The content loader callback.
    /// </summary>
    protected virtual Dictionary<string, Animation2D> CreateAnimations()
    {
      return null;
    }

    protected virtual Dictionary<string, SoundEffect> CreateSoundEffects()
    {
      return null;
    }

    /// <summary>
    /// The motivator factory callback.
    /// </summary>
    protected virtual Motivator CreateMotivator()
    {
      // Called on every Initialize and replaces any earlier motivator; null leaves the object
      // without movement.
      return null;
    }
    #endregion Virtuals and Abstracts

    #region Methods

    /// <summary>
    /// Movement comes only from the motivator, which changes its Target's Position.
    /// </summary>
    protected void CalculatePosition()
    {
      if (Motivator != null)
        Motivator.Move();
    }

    protected void UpdateAnimations(int gameTime)
    {
      foreach (var animation in this.Animations.Values)
      {
        // Each animation is moved to the object's position before it updates, so animations follow
        // the object.
        animation.Position = this.Position;
        animation.Update(gameTime);
      }
    }

    protected void UpdateTextures(int gameTime)
    {
      foreach (var texture in this.Textures.Values)
      {
        texture.Position = this.Position;
        texture.Update(gameTime);
      }
    }

    /// <summary>
    /// Animations and textures are disposed and the dictionaries set to null, so Update and Draw
    /// cannot run afterwards. A copy made by Clone shares these dictionaries, so its animations and
    /// textures are disposed too.
    /// </summary>
    protected override void Clean()
    {
      foreach (var animation in this.Animations.Values)
      {
        animation.Dispose();
      }

      this.Animations = null;

      foreach (var texture in this.Textures.Values)
      {
        texture.Dispose();
      }

      this.Textures = null;
      
      base.Clean();
    }

    /// <summary>
    /// Only an object with an active animation can report a hit; both shapes are axis-aligned
    /// rectangles from GetShape.
    /// </summary>
    public bool DetectCollision(VisualObject target)
    {
      bool collision = false;

      if (ActiveAnimation != null)
      {
        collision = GetShape().Intersects(target.GetShape());
      }

      return collision;
    }

    protected internal virtual Rectangle GetShape()
    {
      // The casts truncate toward zero: a position of (12.7, -0.5) gives a rectangle at (12, 0).
      return new Rectangle((int)this.Position.X, (int)this.Position.Y, this.ScaledWidth, this.ScaledHeight);
    }

    #endregion Methods

    #region Overrides
    /// <summary>
    /// Callbacks that return null leave the existing dictionaries in place. Animations are loaded
    /// before the size is read from ActiveAnimation, and the motivator is created last.
    /// </summary>
    public override void Initialize()
    {
      // Animations are loaded.
      Dictionary<string, Animation2D> animations = this.CreateAnimations();

      if (animations != null)
      {
        this.Animations = animations;
        foreach (Animation2D animation in animations.Values)
        {
          animation.Initialize();
        }
      }

      // Textures are loaded.
      Dictionary<string, Texture2D> textures = this.CreateTextures();

      if (textures != null)
      {
        this.Textures = textures;
      }

      // Sounds are loaded.
      Dictionary<string, SoundEffect> soundEffects = this.CreateSoundEffects();

      if (soundEffects != null)
      {
        this.SoundEffects = soundEffects;
      }

      if (ActiveAnimation != null)
      {
        // The object's Width and Height become the active animation's scaled size.
        this.Width = ActiveAnimation.ScaledWidth;
        this.Height = ActiveAnimation.ScaledHeight;
      }

      this.Motivator = this.CreateMotivator();

      if (this.Motivator != null)
      {
        this.Motivator.Initialize();
      }

      base.Initialize();
    }

    /// <summary>
    /// Moving first places animations and textures at this frame's position before they update.
    /// </summary>
    public override void Update(int gameTime)
    {
      this.CalculatePosition();
      this.UpdateAnimations(gameTime);
      this.UpdateTextures(gameTime);
    }

    public override void Draw(int gameTime)
    {
      foreach (Animation2D animation in this.Animations.Values)
      {
        animation.Draw(gameTime);
      }

      // Textures are drawn after animations, so with SpriteBatch's default deferred ordering they
      // appear on top.
      foreach (Texture2D texture in this.Textures.Values)
      {
        texture.Draw(gameTime);
      }
    }

    public override GameComponent Clone()
    {
      return new VisualObject(this);
    }
    #endregion Overrides
  }
}
