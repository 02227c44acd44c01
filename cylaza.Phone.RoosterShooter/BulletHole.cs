/*
 * Shows a crack in the screen glass as a sprite. CreateTextures loads one of four crack textures
 * at random under ActiveTextureName. Initialize then places the sprite at a random point inside
 * the title-safe area, sizes it by a random scale of that texture and activates it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class BulletHole : VisualObject
    {
        private const string BulletHole1 = "shoot_glas1";
        private const string BulletHole2 = "shoot_glas2";
        private const string BulletHole3 = "shoot_glas3";
        private const string BulletHole4 = "shoot_glas4";

        public BulletHole(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
        }

        protected override System.Collections.Generic.Dictionary<string, Texture2D> CreateTextures()
        {
            // Capacity is 1 because only the single entry under ActiveTextureName is ever added.
            Dictionary<string, Texture2D> ret = new Dictionary<string,Texture2D>(1);
// Next(1,5) returns 1 to 4, one of the four shoot_glas textures.
ret.Add(ActiveTextureName, new Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(string.Format("shoot_glas{0}", Game.Randomizer.Next(1,5)))));
            return ret;
        }

        public override void Initialize()
        {
            base.Initialize();
            Rectangle safeArea = Game.Viewport.TitleSafeArea;
            // This random position is overwritten by the caller in
            // RoosterThiefWhiteVertical.FailedToDestroy.
            Vector2 position = new Vector2() { X = Game.Randomizer.Next(safeArea.Left, safeArea.Right), Y = Game.Randomizer.Next(safeArea.Top, safeArea.Bottom) };
            this.Position = position;
            // Next(5,11) gives 5 to 10, so the scale runs from 0.9 up to 1.8 of the texture size.
            float scale = 0.18f * Game.Randomizer.Next(5, 11);
            // For example, if Next returns 5 the scale is 0.9, so a 100 px wide texture gets Width
            // 90; Convert.ToInt32 rounds to the nearest integer rather than truncating.
            this.Width = Convert.ToInt32(ActiveTexture.Width * scale); this.Height = Convert.ToInt32(ActiveTexture.Height * scale);
            this.Active = true;
        }            
    }
}
