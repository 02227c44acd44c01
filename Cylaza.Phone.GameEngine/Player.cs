/*
 * A VisualObject that DestroyableObject.Update, reading CurrentMode, tests hits against.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Cylaza.Phone.GameEngine
{
  public class Player : VisualObject
  {
    public Player(Game game)
      : base(game)
    {
    }
  }
}
