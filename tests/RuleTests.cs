/*
 * Checks game rules against the single Game1 shared through GameFixture: how scores are saved and
 * ranked, how stamina recolours a villain's cone, how the quicktime state moves misery and cone
 * strength, when a cone turns a villain, and when a villain turns at the left edge. Most tests
 * build a fresh field with NewRound, which parks every villain far off screen, then call Update
 * directly with a fixed frame time or run whole frames through the fixture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static spread_love.Tests.GameFixture;

namespace spread_love.Tests
{
    /// <summary>
    /// Every class in the "game" collection shares one fixture, so these tests never run alongside
    /// one another on the single window.
    /// </summary>
    [Collection("game")]
    public class RuleTests
    {
        /// <summary>
        /// Each direct Update sees a sixtieth of a second go by, so sixty calls make one second.
        /// </summary>
        private static readonly GameTime OneFrame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));

        private readonly GameFixture _f;
        private readonly Game1 _game;

        public RuleTests(GameFixture fixture)
        {
            _f = fixture;
            _game = fixture.Game;
        }

        [Fact]
        public void ScoresXmlKeepsEveryScoreAndAddSortsTheLoadedOnesByTime()
        {
            var scores = new ScoreManager();
            for (int i = 1; i <= 6; i++)
                scores.Add(new Score { PlayerName = "p" + i, Time = i });
            ScoreManager.Save(scores);

            var loaded = ScoreManager.Load();
            Assert.Equal(6, loaded.Scores.Count);
            loaded.Add(new Score { PlayerName = "top", Time = 10 });
            // Seven scores are loaded, yet only five names are expected, the highest time first.
            Assert.Equal(new[] { "top", "p6", "p5", "p4", "p3" }, loaded.Highscores.Select(score => score.PlayerName));
        }

        [Fact]
        public void StaminaRecoloursTheConeAndTheRunEndsOnlyWhenEveryVillainIsSpent()
        {
            var field = _f.NewRound();
            _f.Show(field);
            var villains = Villains(field);
            Assert.Equal(_game.lightGrey, villains[0].view.Color);
            villains[0].Stamina = 2;
            Assert.Equal(_game.lightGreen, villains[0].view.Color);
            villains[0].Stamina = 1;
            Assert.Equal(_game.darkGreen, villains[0].view.Color);

            villains[0].Stamina = 0;
            villains[1].Stamina = 0;
            // Two frames pass, so a change of state asked for in the first is applied in the
            // second before Current is read.
            _f.Frame();
            _f.Frame();
            Assert.Same(field, _f.Current);
        }

        [Fact]
        public void QuicktimeTakesOneTwentiethAPressAndRefillsNoFurtherThanTheMax()
        {
            var villain = Villains(_f.NewRound())[0];
            var cuddle = new QuicktimeState(_game, _game.GraphicsDevice, _game.Content) { Villain = villain };
            cuddle.SetTexture();
            Hold(Keys.Space);
            cuddle.Update(OneFrame);
            cuddle.Update(OneFrame);
            // Space is held through both updates, yet misery is expected to drop by only one
            // twentieth of MiseryMax.
            Assert.Equal(villain.MiseryMax - villain.MiseryMax / 20, villain.Misery);

            Hold();
            // With no keys held, one second of updates must bring misery back up to MiseryMax and
            // not past it.
            for (int i = 0; i < 60; i++)
                cuddle.Update(OneFrame);
            Assert.Equal(villain.MiseryMax, villain.Misery);

            var cone = new QuicktimeState(_game, _game.GraphicsDevice, _game.Content) { View = villain.view };
            cone.SetTexture();
            // From one below StrengthMax, a second of updates must stop exactly at StrengthMax.
            villain.view.Strength = villain.view.StrengthMax - 1;
            for (int i = 0; i < 60; i++)
                cone.Update(OneFrame);
            Assert.Equal(villain.view.StrengthMax, villain.view.Strength);
        }

        [Fact]
        public void AConeFarOffTurnsNoVillainWhicheverWayItWalks()
        {
            var villains = Villains(_f.NewRound());
            var cone = villains[1].view;
            // Top-left corners of the cone's box, for the villain at (600, 100) walking up, down,
            // left and right: each is far from it, and in its way only with x and y swapped.
            var corners = new[] { new Vector2(50, 500), new Vector2(50, 600), new Vector2(0, 550), new Vector2(100, 550) };
            for (int direction = 0; direction < 4; direction++)
            {
                Walk(villains[0], direction, new Vector2(600, 100));
                cone.position = corners[direction] + new Vector2(25, 25);
                villains[0].Update(OneFrame, new List<Sprite> { villains[0], cone });
                // Walk sets Reset to 100, so 99 after one Update means the cone did not turn the
                // villain.
                Assert.Equal(99, villains[0].Reset);
            }
        }

        [Fact]
        public void VillainsTurnOnceHalfTheirWidthPassesTheLeftEdge()
        {
            var villain = Villains(_f.NewRound())[0];
            Walk(villain, 2, new Vector2(30, 300));
            villain.Update(OneFrame, new List<Sprite>());
            Assert.False(Get<bool>(villain, "_move"));

            // At x 30 the villain is still walking; at x 20 it has turned, so _move is true.
            Walk(villain, 2, new Vector2(20, 300));
            villain.Update(OneFrame, new List<Sprite>());
            Assert.True(Get<bool>(villain, "_move"));
        }
    }
}
