/*
 * A one-hit target worth one point that moves vertically. Both direction keys share the "target6"
 * sheet, so it looks the same either way. It starts in a random column, either at the bottom of
 * the play area or just above its top, depending on RandomStartPosition. The same
 * RandomStartPosition == 0 test is passed to its VerticalMovitvator. Initialize runs the base
 * setup first, then places the target and activates it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cylaza.Phone.GameEngine;
namespace cylaza.Phone.RoosterShooter
{
    public class HalloweenTarget : Target
    {
        public HalloweenTarget(Game game)
            : base(game)
        {
            Health = 1;
            ScoreValue = 1;
        }

        /// <summary>
        /// The parameterless constructor sets the same Health and ScoreValue as the Game overload,
        /// so the target is worth the same however it is built.
        /// </summary>
        public HalloweenTarget()
        {
            Health = 1;
            ScoreValue = 1;
        }
        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            var animations = base.CreateAnimations();

            Animation2D animation;

            // Each direction key gets its own Animation2D instance, built from the identical
            // 15-frame "target6" sheet, and each starts inactive until the base code picks one.
            animation = new Animation2D(Game)
                            {
                                Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("target6"),
                                FrameCount = 15,
                                Height = 131,
                                FrameTime = 75,
                                Width = 136,
                                Active = false
                            };
            animations.Add(LeftOrUp, animation);
            animation = new Animation2D(Game)
                            {
                                Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("target6"),
                                FrameCount = 15,
                                Height = 131,
                                FrameTime = 75,
                                Width = 136,
                                Active = false
                            };
            animations.Add(RightOrDown, animation);


            return animations;
        }

        protected override Vector2 GetStartPositionVertical()
        {
            // X is random with a ScaledWidth margin on each side. When RandomStartPosition is 0, Y
            // puts the sprite's bottom edge on the play area's bottom. Otherwise Y is one
            // ScaledHeight above Top, so the sprite sits wholly above the area.
            return RandomStartPosition == 0 ? new Vector2
                                {
                                    X = Game.Randomizer.Next(Game.GamePadBounds.Left + ScaledWidth, Game.GamePadBounds.Right - ScaledWidth),
                                    Y = Game.GamePadBounds.Bottom - ScaledHeight
                                }
                                : new Vector2
                                {
                                    X = Game.Randomizer.Next(Game.GamePadBounds.Left + ScaledWidth, Game.GamePadBounds.Right - ScaledWidth),
                                    Y = Game.GamePadBounds.Top - ScaledHeight
                                };
        }

        protected override Motivator CreateMotivator()
        {
            // The flag is the same RandomStartPosition == 0 test that chose the starting edge, so
            // the motivator and the start position get the same choice.
            return new VerticalMovitvator(Game, this, RandomStartPosition == 0);
        }

        public override void Initialize()
        {
            base.Initialize();

            // The target is placed after base setup and set Active last, so it becomes active only
            // once it has a start position.
            Position = GetStartPositionVertical();
            Active = true;            
        }
    }

}
