/*
 * Starts a round through PhoneSession.StartGame and then drives engine pieces of the running game
 * directly: spawn managers, animations, blinking text, motivators and collision. Each test sets
 * game state such as ElapsedTime or the level's CurrentScore by hand and calls the piece. It then
 * checks what the piece created, whether objects are Active, or what it draws. Drawing is checked
 * through DrawnBy, which returns the lines SpriteBatch records for one frame.
 */
using System.Linq;
using Cylaza.Phone.GameEngine;
using cylaza.Phone.RoosterShooter;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using EngineTexture2D = Cylaza.Phone.GameEngine.Texture2D;
using RoosterShooterApp = cylaza.Phone.RoosterShooter.App;

namespace Tests
{
    /// <summary>The engine's rules that the play rests on, on the running app's game.</summary>
    public class EngineRulesTests
    {
        /// <summary>
        /// The game held by the launched app, so every test has to run inside a session.
        /// </summary>
        private static Cylaza.Phone.GameEngine.Game Game
        {
            get { return RoosterShooterApp.Game; }
        }

        /// <summary>What the component draws in one frame of its own.</summary>
        private static string[] DrawnBy(GameComponent component, int gameTime)
        {
            // Begin and End wrap the single Draw call, so LastFrame holds only this component's
            // draw lines; gameTime is passed to Draw as given.
            Game.SpriteBatch.Begin();
            component.Draw(gameTime);
            Game.SpriteBatch.End();
            return SpriteBatch.LastFrame.ToArray();
        }

        [Fact]
        public void ScoreBasedManagerSpawnsAtItsScoreOnceAndRecyclesInactiveObjects()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1"))
            {
                // Built with 5 and 2: below a score of 5 nothing is made, and at 5 two instances
                // are.
                var manager = new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 5, 2);
                Game.CurrentMode.Level.CurrentScore = 4;
                // Null, not an empty list, when nothing new is made.
                Assert.Null(manager.CreateInstances());

                Game.CurrentMode.Level.CurrentScore = 5;
                var created = manager.CreateInstances();
                Assert.Equal(2, created.Count);
                // A second call at the same score creates nothing more.
                Assert.Null(manager.CreateInstances());

                // An inactive instance moved far off screen is reactivated and placed elsewhere on
                // the next call, even though that call creates nothing.
                created[0].Active = false;
                created[0].Position = new Vector2(-1000, -1000);
                manager.CreateInstances();
                Assert.True(created[0].Active);
                Assert.NotEqual(-1000, created[0].Position.X);

                // With recycling off, inactive instances are left as they are.
                manager.RecycleObjects = false;
                created[1].Active = false;
                manager.CreateInstances();
                Assert.False(created[1].Active);
            }
        }

        [Fact]
        public void RandomTimeManagerSpawnsAndReusesOnlyAtItsAppearanceSecond()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1"))
            {
                // The manager is built at second 10, and the test expects its appearance second to
                // be 13.
                Game.ElapsedTime = 10;
                var manager = new RandomTimeLifeTimeManager<RoosterBrownHorizontal>(Game, 2, 3, 4);
                // Before that second the result is an empty list, unlike the null returned once
                // instances exist.
                Assert.Empty(manager.CreateInstances());

                Game.ElapsedTime = 13;
                var created = manager.CreateInstances();
                Assert.Equal(2, created.Count);

                created[0].Active = false;
                Game.ElapsedTime = 14;
                // At 14 the inactive instance is not reused. Back at 13 it is. Neither call
                // creates anything new.
                Assert.Null(manager.CreateInstances());
                Assert.False(created[0].Active);
                Game.ElapsedTime = 13;
                Assert.Null(manager.CreateInstances());
                Assert.True(created[0].Active);

                // With recycling off, the inactive instance stays inactive.
                manager.RecycleObjects = false;
                created[1].Active = false;
                Game.ElapsedTime = 16;
                manager.CreateInstances();
                Assert.False(created[1].Active);
            }
        }

        [Fact]
        public void AnimationStepsOneFramePerFrameTimeAndANonLoopingOneEnds()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1"))
            {
                var strip = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("explosion");
                // Three frames, each 134 wide, so frame n is drawn from x = 134 × n.
                var animation = new Animation2D(Game) { Texture = strip, FrameCount = 3, FrameTime = 100, Width = 134, Height = 134, Looping = false };
                animation.Initialize();

                // Frame 1 is reached by 150 and kept at 200, only 50 later and under FrameTime. At
                // 260, 110 after 150, it steps to frame 2 at x 268. The step at 370 runs past the
                // last frame and ends the non-looping animation.
                animation.Update(50);
                Assert.EndsWith("from 0,0", DrawnBy(animation, 50).Single());
                animation.Update(150);
                Assert.EndsWith("from 134,0", DrawnBy(animation, 150).Single());
                animation.Update(200);
                Assert.EndsWith("from 134,0", DrawnBy(animation, 200).Single());
                animation.Update(260);
                Assert.EndsWith("from 268,0", DrawnBy(animation, 260).Single());
                animation.Update(370);
                Assert.False(animation.Active);
                // An ended animation draws nothing.
                Assert.Empty(DrawnBy(animation, 370));

                // Looping isn't set here; with two frames, the second step wraps back to frame 0
                // and the animation stays active.
                var looping = new Animation2D(Game) { Texture = strip, FrameCount = 2, FrameTime = 100, Width = 134, Height = 134 };
                looping.Initialize();
                looping.Update(150);
                looping.Update(260);
                Assert.True(looping.Active);
                Assert.EndsWith("from 0,0", DrawnBy(looping, 260).Single());
            }
        }

        [Fact]
        public void BlinkingInfoShowsTenFramesHidesTenAndStartsShownWhenTurnedOnAgain()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1"))
            {
                // Text is a format string filled from DynamicText, and Blink makes it alternate.
                var info = new GameInfo(Game) { Font = Game.ContentManager.Load<SpriteFont>("gameFont"), Text = "Reload {0}", DynamicText = new[] { "now" }, Blink = true };
                // Of twenty draws in a row, the first ten produce a draw line and the next ten
                // none.
                bool[] shown = Enumerable.Range(0, 20).Select(frame => DrawnBy(info, frame).Any()).ToArray();
                Assert.All(shown.Take(10), Assert.True);
                Assert.All(shown.Skip(10), Assert.False);
                // The 21st draw is shown again, with the formatted text at the origin.
                Assert.Equal("text \"Reload now\" at 0,0", DrawnBy(info, 20).Single());

                info.Active = false;
                // An inactive info draws nothing.
                Assert.Empty(DrawnBy(info, 21));
                info.Active = true;
                // After five shown draws it is turned off and on again. The next ten draws all
                // show, so turning it on restarts in the shown phase.
                for (int frame = 0; frame < 5; frame++) DrawnBy(info, frame);
                info.Active = false;
                info.Active = true;
                Assert.All(Enumerable.Range(0, 10).Select(frame => DrawnBy(info, frame).Any()), Assert.True);
            }
        }

        [Fact]
        public void MotivatorsSwitchTheirTargetOffOnceItLeavesTheScreen()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1"))
            {
                var leaving = new RoosterBrownHorizontal { Game = Game };
                leaving.Initialize();
                // The target sits one unit short of being wholly past the left edge, and one Move
                // takes it past, switching off both the target and the motivator.
                var left = new HorizontalMovitvator(Game, leaving, true);
                leaving.Position = new Vector2(-leaving.ScaledWidth + 1, 100);
                left.Move();
                Assert.False(leaving.Active);
                Assert.False(left.Active);

                var staying = new RoosterBrownHorizontal { Game = Game };
                staying.Initialize();
                // With false and the target at x 800, one Move leaves it active.
                var right = new HorizontalMovitvator(Game, staying, false);
                staying.Position = new Vector2(800, 100);
                right.Move();
                Assert.True(staying.Active);

                var climbing = new RoosterThiefWhiteVertical { Game = Game };
                climbing.Initialize();
                var up = new VerticalMovitvatorOnlyUp(Game, climbing);
                // Three units short of being wholly above the top, one upward Move switches it
                // off.
                climbing.Position = new Vector2(300, -climbing.ScaledHeight + 3);
                up.Move();
                Assert.False(climbing.Active);

                var falling = new HalloweenTarget { Game = Game };
                falling.Initialize();
                var down = new VerticalMovitvator(Game, falling, false);
                // With false and y at 479, one Move switches the target off.
                falling.Position = new Vector2(300, 479);
                down.Move();
                Assert.False(falling.Active);
            }
        }

        [Fact]
        public void TheCrosshairHitsOnlyATargetItsCentreOverlaps()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1"))
            {
                var player = Game.CurrentMode.Player;
                // Horizontal centre of the crosshair. The target is placed at the crosshair's
                // vertical centre, so only x decides the hit.
                int centreX = (int)player.Position.X + player.Width / 2;
                var target = new RoosterBrownHorizontal { Game = Game };
                target.Initialize();

                // The target's right edge sits exactly on the centre, which is no hit; one unit
                // further right it overlaps, which is a hit.
                target.Position = new Vector2(centreX - target.ScaledWidth, player.Position.Y + player.Height / 2);
                Assert.False(player.DetectCollision(target));
                target.Position = new Vector2(centreX - target.ScaledWidth + 1, player.Position.Y + player.Height / 2);
                Assert.True(player.DetectCollision(target));

                // The two are never both true: either the target reports no hit on the player, or
                // it has an active animation.
                Assert.False(target.DetectCollision(player) && target.ActiveAnimation == null);
                target.ActiveAnimation = null;
                // With its animation cleared, the target reports no hit on the player.
                Assert.False(target.DetectCollision(player));

                var hole = new EngineTexture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("shoot_glas1")) { Position = new Vector2(5, 7) };
                target.ActiveTexture = hole;
                // The hole texture is created inactive, yet DrawnBy, calling Draw directly, still
                // gets one draw line at the texture's own position 5,7.
                Assert.False(hole.Active);
                Assert.Equal("texture shoot_glas1 at 5,7", DrawnBy(target.ActiveTexture, 0).Single());
            }
        }
    }
}
