/*
 * A VisualObject that is destroyed when the current mode's player hits it, and then stays active
 * only until no animation in its dictionary is active. Each Update checks the player for a hit,
 * moves the object and updates its animations. Destroy turns off every active animation and
 * texture, starts the clip stored under DestroyAnimationName and halves the motivator speed. An
 * object that goes inactive without being destroyed gets one FailedToDestroy call on the next
 * update, for example after its motivator carries it off screen. Initialize clears the destroyed
 * flag, so the object can be used again.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Cylaza.Phone.GameEngine
{
  public class DestroyableObject : VisualObject
  {
    public const string DestroyAnimationName = "DestroyAnimation";

    /// <summary>
    /// Set by Destroy and cleared only by Initialize; the copy constructor does not carry it over,
    /// so a clone starts undestroyed.
    /// </summary>
    private bool _destroyed;
    /// <summary>
    /// True after an update in which the object was active but not destroyed; it arms the single
    /// FailedToDestroy call made once the object goes inactive.
    /// </summary>
    private bool _failed;

    public DestroyableObject()
    {
    }

    public DestroyableObject(Game game)
      : base(game)
    {
    }

    protected DestroyableObject(DestroyableObject copy)
      : base(copy)
    {
    }

    public bool IsDestroyed
    {
      get
      {
        return _destroyed;
      }
      private set
      {
        _destroyed = value;
      }
    }

    public Animation2D DestroyAnimation
    {
      get
      {
        if (this.Animations.ContainsKey(DestroyAnimationName))
          return this.Animations[DestroyAnimationName];

        return null;
      }
      // Works like ActiveAnimation. A clone is stored under DestroyAnimationName, replacing and
      // disposing an earlier one, and the passed-in object is turned off. The clone stays off until
      // Destroy turns it on.
      set
      {
        if (value != null)
        {
          Animation2D copy = (Animation2D)value.Clone();

          if (this.Animations.ContainsKey(DestroyAnimationName))
            this.Animations[DestroyAnimationName].Dispose();
          this.Animations[DestroyAnimationName] = copy;
          copy.Active = false;

          value.Active = false;
        }
        else
        {
          if (this.Animations.ContainsKey(DestroyAnimationName))
          {
            Animation2D animation = this.Animations[DestroyAnimationName];
            this.Animations.Remove(DestroyAnimationName);
            animation.Dispose();
          }
        }
      }
    }

    /// <summary>
    /// Order matters: the sweep over all animations and textures runs before the destroy clip is
    /// turned on, so that clip is the only one left running. Speed is an int, so halving truncates
    /// toward zero: 7 becomes 3 and -7 becomes -3.
    /// </summary>
    public void Destroy()
    {
      this.IsDestroyed = true;

      OnObjectDestroyed();

      // Turn off all other animations.
      var activeAnimations = from animation in this.Animations.Values
                             where animation.Active == true
                             select animation;

      foreach (Animation2D animation in activeAnimations)
      {
        animation.Active = false;
      }

      // Turn off all other textures.
      var activeTextures = from texture in this.Textures.Values
                           where texture.Active == true
                           select texture;

      foreach (Texture2D texture in activeTextures)
      {
        texture.Active = false;
      }

      // Turn on destory-animation.
      var destroyAnimation = DestroyAnimation;
      if (destroyAnimation != null)
      {
        destroyAnimation.Active = true;

        // The object takes the clip's size, so GetShape and the scaled sizes match the destroy
        // clip from now on.
        this.Height = destroyAnimation.Height;
        this.Width = destroyAnimation.Width;
      }

      // Halve the speed while the destroy-animation plays.
      if (this.Motivator != null)
      {
        this.Motivator.Speed /= 2;
      }
    }

    /// <summary>
    /// The default reaction to a hit; an override can react in another way instead of destroying.
    /// </summary>
    protected virtual void HandleCollisionDetectedInput()
    {
      this.Destroy();
    }

    protected virtual void OnObjectDestroyed()
    {
    }

    protected virtual void FailedToDestroy()
    {
    }

    public override void Update(int gameTime)
    {
      Player player = this.Game.CurrentMode.Player;
      Animation2D animation = this.ActiveAnimation;

      if (this.Active)
      {
        // With no player and no active animation, nothing is moved or updated this frame.
        if ((player == null) && (animation == null))
          return;

        if (player != null && player.Active && player.DetectCollision(this))
        {
          // While the destroy clip plays, further hits are ignored.
          if (this.DestroyAnimation == null || this.DestroyAnimation.Active == false)
          {
            HandleCollisionDetectedInput();
          }
        }

        CalculatePosition();
        UpdateAnimations(gameTime);

        if (this.IsDestroyed)
        {
          // The object stays active while any of its animations is active; once none is, the next
          // update takes the inactive branch.
          this.Active = (from anyAnimation in this.Animations.Values
                         where anyAnimation.Active
                         select anyAnimation).Any();
          _failed = false;
        }
        else
        {
          // Records that the object was still live and undestroyed, so going inactive later counts
          // as a failure.
          _failed = true;
        }
      }
      else
      {
        // Make sure it is turned off
        if (this.ActiveAnimation != null)
          this.ActiveAnimation.Active = false;

        if (this.ActiveTexture != null)
          this.ActiveTexture.Active = false;

        // Call failed method that our object has failed to be destroyed.
        if (!this.IsDestroyed && _failed)
        {
          this.FailedToDestroy();

          // Avoid continously calling FailedToDestroy();
          _failed = false;
        }
      }
    }

    public override void Initialize()
    {
      this.IsDestroyed = false;

      base.Initialize();
    }

    /// <summary>
    /// The clone shares the dictionaries and motivator through the VisualObject copy, and
    /// IsDestroyed starts false.
    /// </summary>
    public override GameComponent Clone()
    {
      return new DestroyableObject(this);
    }
  }
}
