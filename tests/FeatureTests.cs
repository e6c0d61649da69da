/*
 * Drives one shared Game1 through its screens the way a player would: it feeds frames of held keys
 * and mouse clicks through the GameFixture, then checks which State is current and what named
 * fields hold. The game, its screens and the scores.xml file stay alive between tests, so every
 * test first puts the game on a known screen with Show or NewRound.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using spread_love.Menu;
using Xunit;
using static spread_love.Tests.GameFixture;

namespace spread_love.Tests
{
    /// <summary>
    /// xUnit runs tests in one collection one after another and hands them the same fixture, so no
    /// two tests step the single game or touch scores.xml at once.
    /// </summary>
    [Collection("game")]
    public class FeatureTests
    {
        private readonly GameFixture _f;
        private readonly Game1 _game;

        public FeatureTests(GameFixture fixture)
        {
            _f = fixture;
            _game = fixture.Game;
        }

        /// <summary>
        /// Every menu component is cast to Button, so this throws if any other kind is added. The
        /// tests rely on the list order: 0 opens the field, 1 the highscores and 2 quits.
        /// </summary>
        private List<Button> MenuButtons() => Get<List<Component>>(_game.mainMenu, "_components").Cast<Button>().ToList();

        /// <summary>
        /// IsType fails the test unless the second menu button switched to a HighscoreState, and it
        /// returns that state typed for further checks.
        /// </summary>
        private HighscoreState OpenHighscores()
        {
            _f.Show(_game.mainMenu);
            _f.Click(MenuButtons()[1].Rectangle.Center);
            return Assert.IsType<HighscoreState>(_f.Current);
        }

        /// <summary>
        /// Takes the text before the first space on each non-empty line. For example, "b 9\na 3\n"
        /// gives ["b", "a"], and an empty score text gives an empty array.
        /// </summary>
        private static string[] Names(HighscoreState highscores) =>
            Get<string>(highscores, "_scoresText").Split('\n', StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Split(' ')[0]).ToArray();

        [Fact]
        public void SpaceOnTheTitleOpensTheMenu()
        {
            _f.Show(_game.titleScreen);
            Assert.Same(_game.titleScreen, _f.Current);
            // The key frame alone is not checked; the menu is only expected after the following
            // frame.
            _f.Frame(Keys.Space);
            _f.Frame();
            Assert.Same(_game.mainMenu, _f.Current);
        }

        [Fact]
        public void MenuButtonsOpenTheFieldTheHighscoresAndQuit()
        {
            var field = _f.NewRound();
            _f.Show(_game.mainMenu);
            // The first button must show the very field instance NewRound created, not a new one.
            _f.Click(MenuButtons()[0].Rectangle.Center);
            Assert.Same(field, _f.Current);

            OpenHighscores();

            _f.Show(_game.mainMenu);
            // Clears any exit request left from earlier, so the assertion below sees only this
            // click.
            _f.TakeExit();
            _f.Click(MenuButtons()[2].Rectangle.Center);
            Assert.True(_f.TakeExit());
        }

        [Fact]
        public void WasdMoveTheCatOneAxisAtATimeAndVillainsCarryTheirCones()
        {
            var field = _f.NewRound();
            _f.Show(field);
            var cat = Cat(field);
            cat.position = new Vector2(300, 300);

            // Each entry is a key with the expected sign of the X and Y change. For W, X must not
            // move at all (sign 0), which proves the held D was not also applied.
            var moves = new[] { (Keys.W, 0, -1), (Keys.A, -1, 0), (Keys.S, 0, 1), (Keys.D, 1, 0) };
            foreach (var (key, x, y) in moves)
            {
                var from = cat.position;
                // Each key is held with D: one direction applies a frame, D's last.
                _f.Frame(key, Keys.D);
                Assert.Equal(Math.Sign(x), Math.Sign(cat.position.X - from.X));
                Assert.Equal(Math.Sign(y), Math.Sign(cat.position.Y - from.Y));
            }

            var villain = Villains(field)[0];
            // A direction of 1 must move the villain down, and its cone must then sit exactly at
            // position + (-25, 50). For example, a villain at (600, 210) has its cone at (575,
            // 260).
            Walk(villain, 1, new Vector2(600, 200));
            _f.Frame();
            Assert.True(villain.position.Y > 200);
            Assert.Equal(villain.position + new Vector2(-25, 50), villain.view.position);
        }

        [Fact]
        public void VillainCatchingTheCatStartsACuddleThatTakesOneStamina()
        {
            var field = _f.NewRound();
            _f.Show(field);
            var villain = Villains(field)[0];

            _f.Catch(field, villain, new Vector2(160, 100));
            // During the quicktime the cat is parked at the origin.
            Assert.Equal(Vector2.Zero, Cat(field).position);
            Assert.Equal("Press Space to cuddle <3", Get<string>(_game.quickTimeEvent, "_text"));
            _f.Mash();

            Assert.Same(field, _f.Current);
            // One cuddle leaves a fresh round's villain with 2 stamina, refills its misery and
            // turns its cone light green.
            Assert.Equal(2, villain.Stamina);
            Assert.Equal(villain.MiseryMax, villain.Misery);
            Assert.Equal(_game.lightGreen, villain.view.Color);
        }

        [Fact]
        public void ConeCatchingTheCatAfterACuddleStartsAFreeYourselfQuicktime()
        {
            var field = _f.NewRound();
            _f.Show(field);
            var villain = Villains(field)[0];
            _f.Catch(field, villain, new Vector2(160, 100));
            _f.Mash();

            // The same villain catches the cat again, and because it was already cuddled the
            // prompt switches to freeing yourself.
            _f.Catch(field, villain, new Vector2(260, 130));
            Assert.Equal("Press Space to free yourself", Get<string>(_game.quickTimeEvent, "_text"));
            _f.Mash();

            Assert.Same(field, _f.Current);
            // Freeing yourself refills the cone's strength and costs no stamina.
            Assert.Equal(villain.view.StrengthMax, villain.view.Strength);
            Assert.Equal(2, villain.Stamina);

            // Walking up from (300, 300), the cone is drawn over (250..350, 175..275): a cat beside
            // the villain is left alone, one inside the drawn cone is caught.
            Walk(villain, 0, new Vector2(300, 300));
            // X 400 lies outside the cone's 250..350, so after two frames the field is still
            // current.
            Cat(field).position = new Vector2(400, 260);
            _f.Frame();
            _f.Frame();
            Assert.Same(field, _f.Current);
            // (250, 200) is inside the drawn cone, so the quicktime opens.
            Cat(field).position = new Vector2(250, 200);
            _f.Frame();
            _f.Frame();
            Assert.Same(_game.quickTimeEvent, _f.Current);
        }

        [Fact]
        public void SpendingEveryVillainsStaminaStopsTheTimerAndOpensNameEntry()
        {
            // Taken before the round starts, so the timer can never honestly report more than this
            // elapsed wall time.
            var started = DateTime.Now;
            var field = _f.NewRound();
            _f.Show(field);
            var villains = Villains(field);
            // With two villains drained and the last at 1, a single cuddle spends all stamina.
            villains[1].Stamina = 0;
            villains[2].Stamina = 0;
            villains[0].Stamina = 1;

            _f.Catch(field, villains[0], new Vector2(160, 100));
            _f.Mash();

            Assert.Same(_game.scoreInput, _f.Current);
            // At least one tick shows the timer ran. The upper bound shows it stopped at or before
            // this check.
            Assert.InRange(_game.timer.TimeSpan(), TimeSpan.FromTicks(1), DateTime.Now - started);
        }

        [Fact]
        public void NameEntryTypesOncePerPressClearsOnBackspaceAndSavesOnEnter()
        {
            string Text() => Get<string>(_game.scoreInput, "_text");
            // Holding a key for two frames and then releasing it must add only one character.
            void Press(Keys key)
            {
                _f.Frame(key);
                _f.Frame(key);
                _f.Frame();
            }

            _f.Show(_game.scoreInput);
            // Clears any name typed by an earlier test on the shared screen.
            Press(Keys.Back);
            Press(Keys.X);
            Assert.Equal("Your Name: x", Text());
            Press(Keys.Back);
            Assert.Equal("Your Name: ", Text());
            foreach (var key in new[] { Keys.C, Keys.A, Keys.T })
                Press(key);

            _f.Frame(Keys.Enter);
            _f.Frame();

            var highscores = Assert.IsType<HighscoreState>(_f.Current);
            Assert.Contains("cat", Names(highscores));
            // Single requires exactly one "cat" entry in the saved file. Its time must equal the
            // timer's total seconds exactly.
            var saved = ScoreManager.Load().Scores.Single(score => score.PlayerName == "cat");
            Assert.Equal(_game.timer.TimeSpan().TotalSeconds, saved.Time);
        }

        [Fact]
        public void HighscoresShowTheTopFiveOfScoresXmlAndBackReturnsToTheMenu()
        {
            var scores = new ScoreManager();
            // Six scores are saved, but only five are shown, highest time first: b 9, f 8, d 7, e
            // 5, a 3. c 1 falls off.
            foreach (var (name, time) in new[] { ("a", 3.0), ("b", 9.0), ("c", 1.0), ("d", 7.0), ("e", 5.0), ("f", 8.0) })
                scores.Add(new Score { PlayerName = name, Time = time });
            ScoreManager.Save(scores);

            var highscores = OpenHighscores();
            Assert.Equal(new[] { "b", "f", "d", "e", "a" }, Names(highscores));
            _f.Click(Get<Button>(highscores, "backBtn").Rectangle.Center);
            Assert.Same(_game.mainMenu, _f.Current);

            // With the file gone, the highscores screen must open with no names.
            File.Delete("scores.xml");
            Assert.Empty(Names(OpenHighscores()));
        }

        [Fact]
        public void EscapeEndsTheGameFromAnyScreen()
        {
            var field = _f.NewRound();
            // The quicktime is given a view from the field and its texture before it is shown.
            _game.quickTimeEvent.View = Get<View[]>(field, "_view")[0];
            _game.quickTimeEvent.SetTexture();
            var screens = new State[] { _game.titleScreen, _game.mainMenu, field, _game.quickTimeEvent, _game.scoreInput, new HighscoreState(_game, _game.GraphicsDevice, _game.Content) };
            foreach (var screen in screens)
            {
                _f.Show(screen);
                _f.TakeExit();
                _f.Frame(Keys.Escape);
                // The screen's type name is the failure message, so a failure names the screen
                // that ignored Escape.
                Assert.True(_f.TakeExit(), screen.GetType().Name);
            }
        }
    }
}
