/*
 * Drives the runner scenes through a scripted Play session and checks game state, HUD labels, GUI
 * lines and logged sounds after fixed frame counts. Each test starts a fresh Play from a scene
 * name and a space-separated Key=Value preference string. It then advances the session with
 * semicolon-separated commands such as frames, key, mouse, press, click and send, and reads
 * objects through GameObject.Find and the game's static instances. The frame counts are tied to
 * where each block of level 2 or 3 lies on the track, so moving a block or changing the run speed
 * shifts the frame at which a pickup, the gun or the teleporter is reached.
 */
using System.Collections.Generic;
using System.Linq;
using DraraDor;
using UnityEngine;
using Xunit;

namespace Tests {
    /// <summary>Level 2 of group 1 has no holes; its blocks: coins, gems, speed, coins, gun, gems, flame, arrows, monsters, gems.</summary>
    public class RunnerPlayTests {
        /// <summary>
        /// Writes the level into both CurrentLevel and LastUnlockedLevel_Group_1 so the level is
        /// unlocked. Extra prefs are appended with no separator, so they must begin with a space,
        /// as in " SoundsActive=0 MusicActive=1".
        /// </summary>
        static Play Level(int n, string prefs = "") { return new Play("Game", "CurrentLevel=" + n + " LastUnlockedLevel_Group_1=" + n + prefs); }

        /// <summary>
        /// Resolves the root with GameObject.Find and the child path with Transform.Find, so a root
        /// such as "Player/Model" is itself a path; a missing object throws a
        /// NullReferenceException instead of returning null.
        /// </summary>
        static GameObject At(string root, string path) { return GameObject.Find(root).transform.Find(path).gameObject; }

        static string Hud(string label) { return At("UI Root", label).GetComponent<UILabel>().text; }

        /// <summary>
        /// A one-frame press and release at screen point (x, y), then `after` more frames for the
        /// tap's effects to settle.
        /// </summary>
        static void Tap(Play p, int x, int y, int after) { p.Do("mouse " + x + " " + y + ";press;frames 1;release;frames " + after); }

        /// <summary>
        /// By default level 2 runs for 1210 frames, which passes the teleporter (game over by frame
        /// 1050) and leaves the end screen showing.
        /// </summary>
        static Play Win(string script = "frames 1210") { return Level(2).Do(script); }

        [Fact]
        public void CoinsAndGems_RaiseTheHudScoreAndLightAGemIcon() {
            // After 190 frames the first coins block has given 80 points and no gem; 15 frames
            // later the gems block raises the total to 130 and lights only the first gem icon.
            Play p = Level(2).Do("frames 190");
            Assert.Equal("80", Hud("Coins"));
            Assert.False(At("UI Root", "Gem 1").activeSelf);
            p.Do("frames 15");
            Assert.Equal("130", Hud("Coins"));
            Assert.Equal(1, CharacterController.instance.DamonCount);
            Assert.True(At("UI Root", "Gem 1").activeSelf && !At("UI Root", "Gem 2").activeSelf);
            Assert.Equal(1, p.Count("sound: Gem"));
        }

        [Fact]
        public void SpeedPickup_RunsFastForItsStayTimeThenBackToTheRamp() {
            // 300 frames reach the speed block, and while the type is Fast the running speed is
            // exactly Speed times 1.5.
            Play p = Level(2).Do("frames 300");
            MoveStage ms = MoveStage.Instance;
            Assert.Equal(enumSpeedType.Fast, CharacterState.Instance.currentSpeedType);
            Assert.Equal(ms.Speed * 1.5f, ms.CurrentRunningSpeed, 3);
            Assert.True(p.Saw("sound: Speed Up"));
            // After 180 more frames the type is normal again, but the speed is still ramping back,
            // so only a range from Speed to 1.3 times Speed is checked.
            p.Do("frames 180");
            Assert.Equal(enumSpeedType.normal, CharacterState.Instance.currentSpeedType);
            Assert.InRange(ms.CurrentRunningSpeed, ms.Speed, ms.Speed * 1.3f);
        }

        [Fact]
        public void ShieldPickup_BlinksThroughTheLastTwoFifthsOfItsStayTimeThenGoesOff() {
            // The A and D key pairs move the player onto a wall and back so that it meets the
            // shield pickup on level 3. The loop then waits up to 120 single frames for the
            // Undestructable state instead of relying on a fixed frame.
            Play p = Level(3).Do("frames 10;key A;frames 30;key A;frames 510;key D;frames 20;key D");
            for (int i = 0; i < 120 && CharacterState.Instance.currentSpeedType != enumSpeedType.Undestructable; i++) p.Do("frames 1");
            GameObject shield = At("Player", "Shield Particle");
            Assert.Equal(enumSpeedType.Undestructable, CharacterState.Instance.currentSpeedType);
            p.Do("frames 170");
            Assert.True(shield.activeSelf);
            // About 190 frames after the pickup the shield is in its blinking phase, so 60
            // single-frame samples must see it both on and off; after 60 more frames it stays off.
            p.Do("frames 20");
            List<bool> seen = new List<bool>();
            for (int i = 0; i < 60; i++) { p.Do("frames 1"); seen.Add(shield.activeSelf); }
            Assert.Contains(true, seen);
            Assert.Contains(false, seen);
            p.Do("frames 60");
            for (int i = 0; i < 10; i++) { p.Do("frames 1"); Assert.False(shield.activeSelf); }
        }

        [Fact]
        public void Weapons_GunPickupFiresBulletsByXAndTapCountsDownThenSword() {
            // 460 frames reach the gun block, which gives five bullets.
            Play p = Level(2).Do("frames 460");
            Assert.Equal(enumWeaponType.Gun, WeaponSystem.instance.currentWeaponType);
            Assert.True(At("UI Root", "Gun Icon").activeSelf && At("Player/Model", "Gun").activeSelf && !At("Player/Model", "Sword").activeSelf);
            Assert.Equal("5", Hud("Weapon Count"));
            p.Do("key X;frames 3");
            // The bullet is read 3 frames after firing and must move more than 2 units forward in
            // z over the next 5 frames.
            Transform bullet = GameObject.Find("Bullet(Clone)").transform;
            float z = bullet.position.z;
            p.Do("frames 5");
            Assert.True(bullet.position.z > z + 2);
            Assert.Equal("4", Hud("Weapon Count"));
            // A tap also fires, taking the count from 4 to 3, and three more X presses spend the
            // rest. That switches back to the sword and hides the gun HUD; five shots in all give
            // five Gun Shot sounds.
            Tap(p, 240, 400, 10);
            Assert.Equal("3", Hud("Weapon Count"));
            p.Do("key X;frames 10;key X;frames 10;key X;frames 10");
            Assert.Equal(enumWeaponType.Sword, WeaponSystem.instance.currentWeaponType);
            Assert.True(At("Player/Model", "Sword").activeSelf && !At("UI Root", "Gun Icon").activeSelf && !At("UI Root", "Weapon Count").activeSelf);
            Assert.Equal(5, p.Count("sound: Gun Shot"));
        }

        [Fact]
        public void Win_TeleporterGivesTheEndScreenWithStarsAndScore() {
            // At 1050 frames the teleporter has ended the run and stopped the track. 60 frames
            // later the model is hidden and star_3 is lit, and after 200 more the score label
            // shows totalPoints plus 25000.
            Play p = Level(2).Do("frames 1050");
            Assert.True(CharacterController.instance.isGameOver && MoveStage.Instance.isStopMove);
            p.Do("frames 60");
            Assert.False(At("Player", "Model").activeSelf);
            Assert.True(LevelCompleted.success && LevelCompleted.instance.star_3.activeSelf);
            p.Do("frames 200");
            Assert.Contains(p.Gui(), l => l.StartsWith("label (") && l.EndsWith(": " + (GUIEvents.instance.totalPoints + 25000)));
        }

        [Fact]
        public void Win_OnAWallDrawsTheScoreWhereAWinOnTheFloorDoes() {
            // The floor run's score label lines, including any text before ": Score:" such as its
            // drawn position, must equal those of a run that jumps onto the left wall before the
            // teleporter.
            List<string> floor = Win().Gui().Where(l => l.EndsWith(": Score:")).ToList();
            Play p = Win("key A;frames 30;key A;frames 1200");
            Assert.Equal(enumCurrentLanding.Left, CharacterController.instance.currentLanding);
            Assert.Equal(floor, p.Gui().Where(l => l.EndsWith(": Score:")));
        }

        [Fact]
        public void Loss_HoleDeathZoneStopsTheTrackAndShowsTheFailedScreen() {
            // Level 3 has a hole, and 205 frames are enough to fall into it.
            Play p = Level(3).Do("frames 205");
            Assert.True(CharacterController.instance.isGameOver && MoveStage.Instance.isStopMove);
            Assert.True(p.Saw("sound: Fall In Hole") && p.Saw("sound: Game Over"));
            Assert.False(LevelCompleted.success || LevelCompleted.instance.star_1.activeSelf || LevelCompleted.instance.scoreText.gameObject.activeSelf);
        }

        [Fact]
        public void Loss_EventHandlerPlaysDieHidesShadowThenFailedScreen() {
            // Sending GamelossHandeler to Player plays Die and hides the shadow at once, while
            // Game Over comes only after a delay that 75 frames cover.
            Play p = Level(2).Do("frames 30;send Player GamelossHandeler;frames 2");
            Assert.True(p.Saw("sound: Die"));
            Assert.False(At("Player", "Shadow").activeSelf);
            Assert.False(p.Saw("sound: Game Over"));
            p.Do("frames 75");
            Assert.True(p.Saw("sound: Game Over"));
            Assert.False(LevelCompleted.success || LevelCompleted.instance.star_1.activeSelf);
        }

        /// <summary>
        /// Each row taps the end screen at y 200. x 240 is Next (level 3) and x 96 replays level 2.
        /// x 384 loads Level_Manager, which has no Level label to check.
        /// </summary>
        [Theory]
        [InlineData(240, "Level 1 . 3")]
        [InlineData(96, "Level 1 . 2")]
        [InlineData(384, null)]
        public void EndScreenButtons_NextRestartMenu(int x, string level) {
            Play p = Win();
            Tap(p, x, 200, 30);
            if (level == null) Assert.Equal("Level_Manager", Application.loadedLevelName);
            else Assert.Equal(level, Hud("Level"));
        }

        [Fact]
        public void EndScreenNext_WithNumberedScenesLoadsTheSceneOfTheNextLevel() {
            Play p = Level(2);
            // The end screen is found through ReferenceObject by its "Win" name before it is
            // shown; passing true to GetComponentsInChildren also reaches inactive buttons.
            GameObject endScreen = ReferenceObject.Instance._refObjets.Find(r => r.RefName == "Win").Obj;
            foreach (NavigationButtons n in endScreen.GetComponentsInChildren<NavigationButtons>(true)) n.countOfNumberScenes = 15;
            p.Do("frames 1210");
            Tap(p, 240, 200, 30);
            // Once countOfNumberScenes is set, Next asks for a scene named "3", and the logged
            // load error shows that request.
            Assert.True(p.Saw("error: Level '3' (-1) couldn't be loaded"));
        }

        [Fact]
        public void EndScreenNext_FromLevelThreeOnAsksForAVideoAdThenLoadsTheLevel() {
            // Starts at Splash and taps through the entry page, the play button and the first
            // group, then picks level 2 so that the win's Next leads to level 3.
            Play p = new Play("Splash", "LastUnlockedLevel_Group_1=2").Do("frames 5");
            Tap(p, 240, 400, 30);
            Tap(p, 240, 160, 30);
            Tap(p, 120, 560, 30);
            p.Do("click 2;frames 1213");
            // Only log lines written after the Next tap are searched, so an ad shown earlier can't
            // satisfy the check.
            int before = p.Lines.Count;
            Tap(p, 240, 200, 60);
            Assert.Contains(p.Lines.Skip(before), l => l.EndsWith(" shown"));
            Assert.Equal("Level 1 . 3", Hud("Level"));
        }

        [Fact]
        public void DistanceSpawnerStandUpAndTrail() {
            // After 2 frames the coins block's Distance Spawner child is gone and spawned coins
            // stand in its place, one of them at local x 2.
            Play p = Level(2).Do("frames 2");
            GameObject coins = GameObject.Find("Coantiner/Coins Block");
            Assert.Null(coins.transform.Find("Distance Spawner"));
            Assert.Contains(coins.transform.Cast<Transform>(), c => c.name == "Coin(Clone)" && Mathf.Approximately(c.localPosition.x, 2));
            Tap(p, 240, 400, 2);
            GameObject trail = At("Player/Model", "Sword Trail");
            Assert.True(trail.activeSelf);
            p.Do("frames 40");
            Assert.False(trail.activeSelf);
            // The zombie in the monsters block has not stood up at 862 frames and has by 872.
            p.Do("frames 820");
            Animator zombie = GameObject.Find("Coantiner/Monsters Block/Zombie").GetComponent<Animator>();
            Assert.False(zombie.GetBool("StandUp"));
            p.Do("frames 10");
            Assert.True(zombie.GetBool("StandUp"));
        }

        [Fact]
        public void CosmeticMotion_Effects() {
            // The Effects scene holds the cosmetic scripts; each assertion compares one scaled,
            // spawned, moved or flickering object with its start value.
            Play p = new Play("Effects").Do("frames 2");
            Transform coin = GameObject.Find("Coin").transform, balloon = GameObject.Find("Balloon").transform;
            Material bend = p.Get<RandomBending>("Bending").BendMeterial;
            Assert.Equal(new Vector3(4.8f, 1, 8), GameObject.Find("Background").transform.localScale);
            Assert.Equal(2, Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == "Crate(Clone)" && ((Transform)t).position.y == 10));
            Assert.NotEqual(0f, GameObject.Find("Box").transform.localRotation.y);
            Tap(p, 240, 320, 60);
            Assert.Equal(-1.5f, balloon.position.y, 3);
            Assert.NotEqual(0f, coin.eulerAngles.y);
            Assert.NotEqual(2f, p.Get<Light>("Torch").intensity);
            Assert.NotEqual(0f, bend.GetVector("_QOffset").x);
        }

        [Fact]
        public void ZRotation_BackgroundTakesThePlayersRollOnAWallChange() {
            // Two A presses roll the player onto a wall, and 60 frames later the background has
            // turned to 270 degrees about z, within one degree.
            Level(2).Do("frames 10;key A;frames 30;key A;frames 60");
            Assert.Equal(270f, GameObject.Find("Background").transform.eulerAngles.z, 1);
        }

        [Fact]
        public void MonsterBlast_ShowsExplodesAndLeavesDebrisInTurn() {
            // Monster0 starts active and Monster1 inactive. By 82 frames Monster0 has exploded,
            // been hidden and left debris at (-1, 3, 0), and 60 frames later Monster1 appears.
            Play p = new Play("Effects").Do("frames 2");
            GameObject m0 = At("Monsters", "Monster0");
            Assert.True(m0.activeSelf && !At("Monsters", "Monster1").activeSelf);
            p.Do("frames 80");
            Assert.True(m0.GetComponent<KCBasicMeshExploder>().exploded && !m0.activeSelf);
            Assert.Equal(new Vector3(-1, 3, 0), GameObject.Find("Debris(Clone)").transform.position);
            p.Do("frames 60");
            Assert.True(At("Monsters", "Monster1").activeSelf);
        }

        [Fact]
        public void DebugScript_ShowsTheWeaponTypeAndAmmo() {
            Play p = Level(2).Do("frames 460");
            // The debug labels show the weapon type and then its ammo: exactly two labels, in that
            // order.
            Assert.Equal(new[] { "label: Gun", "label: 5" }, p.Gui().Where(l => l.StartsWith("label: ")));
        }

        [Fact]
        public void Test_CrossFadesToTheLegacyRunAnimation() {
            Play p = new Play("Effects").Do("frames 2");
            Animation anim = p.Get<Animation>("Dancer");
            Assert.True(anim.IsPlaying("MANGA_RUN") && !anim.IsPlaying("MANGA_JUMP"));
        }

        [Fact]
        public void Ammo_BulletCountShotsThenSwordEvenPastWeponStayTime() {
            // The gun is still held after 180 frames plus a wall jump and 80 more, so it is kept
            // by the bullets left and not by time; the fourth further shot spends the last bullet
            // and switches to the sword.
            Play p = Level(2).Do("frames 460;key X;frames 180;key A;frames 80");
            WeaponSystem ws = WeaponSystem.instance;
            Assert.Equal(enumWeaponType.Gun, ws.currentWeaponType);
            Assert.Equal(4, ws.bullets);
            p.Do("key X;frames 10;key X;frames 10;key X;frames 10");
            Assert.Equal(enumWeaponType.Gun, ws.currentWeaponType);
            p.Do("key X;frames 10");
            Assert.Equal(enumWeaponType.Sword, ws.currentWeaponType);
        }

        /// <summary>
        /// Each run jumps once onto a wall at a different frame, so it catches no gem, one or two.
        /// The bonus is 10000 per gem, the stars equal the gem count, and star_n is lit only when
        /// the gem count reaches n.
        /// </summary>
        [Theory]
        [InlineData("frames 10;key A;frames 1200", 0, 0)]
        [InlineData("frames 250;key A;frames 960", 1, 10000)]
        [InlineData("frames 650;key A;frames 560", 2, 20000)]
        public void GemBonus_AddsToTheScoreAndGivesStars(string run, int gems, int bonus) {
            Win(run);
            LevelCompleted lc = LevelCompleted.instance;
            Assert.Equal(GUIEvents.instance.totalPoints + bonus, LevelCompleted.score);
            Assert.Equal(gems, LevelCompleted.stars);
            Assert.Equal(new[] { gems >= 1, gems >= 2, gems >= 3 }, new[] { lc.star_1.activeSelf, lc.star_2.activeSelf, lc.star_3.activeSelf });
        }

        [Fact]
        public void ChangeWeapon_HidesTheWeaponsDisableObjects() {
            // 680 frames reach the flame block, and the gun's light, a disable object of the gun,
            // must then be hidden.
            Level(2).Do("frames 680");
            Assert.Equal(enumWeaponType.FlameThrow, WeaponSystem.instance.currentWeaponType);
            Assert.False(At("Player/Model", "Gun/Gun Light").activeSelf);
        }

        [Fact]
        public void SpeedPickup_WithSoundsOffAndMusicOnPlaysNoSound() {
            // With sounds off and music on, the speed pickup still takes effect, but its effect
            // sound must stay silent.
            Play p = Level(2, " SoundsActive=0 MusicActive=1").Do("frames 300");
            Assert.Equal(enumSpeedType.Fast, CharacterState.Instance.currentSpeedType);
            Assert.False(p.Saw("sound: Speed Up"));
        }

        [Fact]
        public void DebugScript_ShowsTheAmmoCountWithTheSword() {
            // With the starting sword the debug labels read Sword and 0, and no error is logged.
            Play p = Level(2).Do("frames 2");
            Assert.Equal(new[] { "label: Sword", "label: 0" }, p.Gui().Where(l => l.StartsWith("label: ")));
            Assert.False(p.Saw("error:"));
        }
    }
}
