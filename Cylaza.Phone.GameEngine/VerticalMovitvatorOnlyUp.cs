using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework;

namespace Cylaza.Phone.GameEngine
{
    /// <summary>
    /// Vertical movitvator for an objects.
    /// The object will move only up and is removed from the game when it reaches the upper bound.
    /// </summary>
    public sealed class VerticalMovitvatorOnlyUp : Motivator
    {
        public VerticalMovitvatorOnlyUp(Game game, DrawableGameComponent target)
            : base(game, target)
        {
            // Next's upper bound is exclusive, so the speed is -4 or -5 pixels per move; the
            // negative sign moves the target upward.
            Speed = Game.Randomizer.Next(4, 6) * -1;
        }

        #region Moving

        public override void Move()
        {
            if (Active)
            {
                var newPosition = Target.Position;
                newPosition.Y += Speed;
                Target.Position = newPosition;

                // The object is retired only once it has fully left the top, i.e. its Y is above
                // minus its scaled height.
                if (newPosition.Y < -Target.ScaledHeight)
                {
                    // Both the motivator and its target are switched off, which lets a recycling
                    // lifetime manager reactivate the target later.
                    Active = false;
                    Target.Active = false;
                }
            }
        }

        #endregion
    }
}
