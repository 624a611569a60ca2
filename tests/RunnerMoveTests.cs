/*
 * Drives the Game and GameEndless scenes through Play by sending key, mouse, touch, send and
 * frames script commands, then checks the runner's lane, wall, jump, speed and block-track state.
 * It reads that state through the singletons CharacterController.instance, MoveStage.Instance and
 * StageSpawner.Instance, and reads private fields by reflection. Each test builds its own Play,
 * which runs setup again, sets the given player prefs and loads the scene. Level sets the group
 * and level prefs, then lets 30 frames pass before the test acts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests {
    public class RunnerMoveTests {
        static Play Level(int level, int group = 1) {
            Instruction.isTActive = false;   // a static the last run may have left set, as a fresh process would not
            return new Play("Game", "CurrentGroupLevel=" + group + " CurrentLevel=" + level).Do("frames 30");
        }
        static CharacterController Cc { get { return CharacterController.instance; } }
        static MoveStage Ms { get { return MoveStage.Instance; } }
        static StageSpawner Sp { get { return StageSpawner.Instance; } }
        /// <summary>
        /// GetField searches only the runtime type's own non-public instance fields. A renamed
        /// field therefore makes GetField return null, and GetValue then throws a
        /// NullReferenceException at run time rather than a compile error.
        /// </summary>
        static object Priv(object o, string name) { return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }
        static float X { get { return Cc.transform.position.x; } }
        static float Vy { get { return Cc.GetComponent<Rigidbody>().velocity.y; } }
        /// <summary>
        /// Presses at (240, 400), moves by (dx, dy) after one frame, and releases two frames later.
        /// The last 12 frames let the move play out. For example, Swipe(p, 100, 10) ends at (340,
        /// 410), which the lane tests read as a step right.
        /// </summary>
        static void Swipe(Play p, int dx, int dy) { p.Do("mouse 240 400;press;frames 1;mouse " + (240 + dx) + " " + (400 + dy) + ";frames 2;release;frames 12"); }
        /// <summary>
        /// Instantiated blocks carry a "(Clone)" suffix. Stripping it lets them be compared with
        /// prefab names.
        /// </summary>
        static string Name(GameObject b) { return b.name.Replace("(Clone)", ""); }
        static List<string> Names() { return Sp.Blocks.Select(Name).ToList(); }

        [Fact]
        public void Lanes_KeysStepALaneThenSwitchWall() {
            Play p = Level(2).Do("key A;frames 30");
            Assert.Equal(-2f, X, 1);
            Assert.Equal(enumCurrentLanding.Bottom, Cc.currentLanding);
            p.Do("key A;frames 60");
            Assert.Equal(enumCurrentLanding.Left, Cc.currentLanding);
            Assert.Equal(-2.3f, X, 1);
            Assert.Equal(270f, p.Get<Transform>("Cameras/Main Camera").eulerAngles.z, 0);
        }

        [Fact]
        public void Lanes_SwipesStepALaneThenSwitchWall() {
            Play p = Level(2);
            Swipe(p, 100, 10);
            Assert.Equal(2f, X, 1);
            Swipe(p, 100, 10);
            p.Do("frames 30");
            Assert.Equal(enumCurrentLanding.Right, Cc.currentLanding);
            Assert.Equal(90f, p.Get<Transform>("Cameras/Main Camera").eulerAngles.z, 0);
        }

        [Fact]
        public void Jump_UpArrowJumpsAndASecondPressJumpsAgainInTheAir() {
            Play p = Level(2).Do("key UpArrow;frames 15");
            Assert.True(Cc.transform.position.y > -2f && !Cc.isGrounded);
            p.Do("key UpArrow;frames 2");
            Assert.True(Vy > 5.5f);
            p.Do("frames 100");
            Assert.True(Cc.isGrounded);
        }

        [Fact]
        public void Track_LevelEditorLoadsTheLevelOfGroupAndLevel() {
            Level(3);
            Assert.Equal(3, LevelEditor.instance.CurrentLevel);
            Assert.Equal(new[] { "Start Block", "Coins Block", "Hole Block", "Gems Block", "Slow Block" }, Names());
            Assert.Equal(9.6f, Ms.Speed, 3);
            Assert.Equal(13.9f, Ms.maxSpeed, 3);
        }

        [Fact]
        public void Track_BlocksMoveTowardThePlayerFasterWithDistance() {
            Play p = Level(2);
            float z = Sp.Blocks[1].transform.position.z, v = Ms.CurrentRunningSpeed;
            p.Do("frames 60");
            Assert.Equal(z - 60 * v / 60f, Sp.Blocks[1].transform.position.z, 0);
            Assert.True(Ms.CurrentRunningSpeed > v + 0.1f);
        }

        [Fact]
        public void Track_PassedBlockIsRemovedAndTheNextOneSpawnedAhead() {
            Play p = Level(2);
            GameObject first = Sp.Blocks[0];
            p.Do("frames 80");
            Assert.True(first == null);
            Assert.Equal(new[] { "Coins Block", "Gems Block", "Speed Block", "Coins Block", "Gun Block" }, Names());
            Assert.Equal(80f, Sp.Blocks[4].transform.position.z - Sp.Blocks[0].transform.position.z, 2);
        }

        [Fact]
        public void Endless_BlocksComeFromTheDistanceTierAndZAddsAThousandMeters() {
            Play p = new Play("GameEndless").Do("frames 60");
            string[] tier1 = { "Coins Block", "Gems Block", "Speed Block" }, tier3 = { "Hole Block", "Monsters Block", "Flame Block", "Slow Block", "Shield Block", "Coins Block" };
            Assert.Equal(new[] { "Start Block", "Start Block" }, Names().Take(2));
            Assert.All(Names().Skip(2), n => Assert.Contains(n, tier1));
            GameObject last = Sp.Blocks.Last();
            p.Do("key Z;frames 200");
            Assert.InRange(Ms.totalMetersTraveld, 1000f, 1100f);
            List<GameObject> added = Sp.Blocks.SkipWhile(b => b != last).Skip(1).ToList();
            Assert.NotEmpty(added);
            Assert.All(added, b => Assert.Contains(Name(b), tier3));
        }

        [Fact]
        public void Tutorial_AutoRunMovesLeftAndBackWhileKeysAreIgnored() {
            Play p = new Play("Game").Do("frames 10");
            Assert.True(InPuts.Instance.isAutoInput);
            p.Do("key D;frames 30");
            Assert.Equal(-2f, X, 1);
            p.Do("frames 40");
            Assert.Equal(0f, X, 1);
            Assert.False(InPuts.Instance.isAutoInput);
        }

        [Fact]
        public void Tutorial_InstructionOverlayStopsTimeUntilATap() {
            Play p = new Play("Game").Do("frames 170");
            GameObject overlay = GameObject.Find("UI Root/Instruction Lane");
            Assert.True(overlay != null && Time.timeScale == 0f);
            float z = Sp.Blocks[1].transform.position.z;
            p.Do("frames 10");
            Assert.Equal(z, Sp.Blocks[1].transform.position.z);
            p.Do("press;frames 1;release;frames 20");
            Assert.False(overlay.activeSelf);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Sp.Blocks[1].transform.position.z < z - 1f);
        }

        [Fact]
        public void Buttons_PauseStopsTheTrackAndResumeRunsIt() {
            Play p = Level(2).Do("send \"UI Root/Pause\" OnClick;frames 2");
            float z = Sp.Blocks[1].transform.position.z;
            p.Do("frames 30");
            Assert.Equal(z, Sp.Blocks[1].transform.position.z);
            Assert.True(GameObject.Find("UI Root/Resume") != null && GameObject.Find("UI Root/Pause") == null);
            p.Do("send \"UI Root/Resume\" OnClick;frames 10");
            Assert.True(Sp.Blocks[1].transform.position.z < z - 1f);
            Assert.True(GameObject.Find("UI Root/Pause") != null && GameObject.Find("UI Root/Resume") == null);
        }

        [Fact]
        public void Buttons_RestartFromPauseReloadsTheLevelRunning() {
            Play p = Level(2).Do("frames 60;send \"UI Root/Pause\" OnClick;frames 2;send \"UI Root/Restart\" OnClick;frames 3");
            Assert.Equal(2, p.Count("scene: Game"));
            Assert.InRange(Ms.totalMetersTraveld, 0.1f, 2f);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void ReadyGO_CountsThreeTwoOneGoThenHides() {
            Play p = Level(2);
            UILabel label = p.Get<UILabel>("UI Root/ReadyGO");
            List<string> shown = new List<string> { label.text };
            for (int i = 0; i < 600 && label.gameObject.activeSelf; i++) {
                p.Do("frames 1");
                if (label.text != shown.Last()) shown.Add(label.text);
            }
            Assert.Equal(new[] { "3", "2", "1", "GO" }, shown);
            Assert.False(label.gameObject.activeSelf);
        }

        [Fact]
        public void Arrows_ShowNearTheirWallAndHideOnAWallChange() {
            Play p = Level(2).Do("frames 570");
            AddLeftAndRightScript arrows = Sp.Blocks.First(b => b.name == "Arrows Block").GetComponentInChildren<AddLeftAndRightScript>();
            Assert.False(arrows.LeftArrow.activeSelf || arrows.RightArrow.activeSelf);
            p.Do("frames 120");
            Assert.True(arrows.LeftArrow.activeSelf && arrows.RightArrow.activeSelf);
            p.Do("key A;frames 30;key A;frames 30");
            Assert.False(arrows.LeftArrow.activeSelf || arrows.RightArrow.activeSelf);
        }

        [Fact]
        public void Ring_WalkingLeftCirclesAllFourWallsBackToBottomWithGravityOnTheWall() {
            Play p = Level(2);
            var walls = new Dictionary<int, (enumCurrentLanding, Vector3)> {
                [2] = (enumCurrentLanding.Left, new Vector3(-12, 0, 0)), [5] = (enumCurrentLanding.Top, new Vector3(0, 12, 0)),
                [8] = (enumCurrentLanding.Right, new Vector3(12, 0, 0)), [11] = (enumCurrentLanding.Bottom, new Vector3(0, -12, 0)) };
            for (int step = 1; step <= 12; step++) {
                p.Do("key A;frames 40");
                if (walls.ContainsKey(step)) Assert.Equal(walls[step], (Cc.currentLanding, Physics.gravity));
            }
            Assert.Equal("Bottom", Priv(Cc, "CurrentPostion").ToString());
            Assert.True(Cc.isGrounded);
            Assert.True(Vector3.Distance(new Vector3(0, -2.3f, 2.3f), Cc.transform.position) < 0.05f);
        }

        [Fact]
        public void Ring_ACornerStepInTheAirSkipsToTheNextWallsCentre() {
            Play p = Level(2).Do("key A;frames 30;key UpArrow;frames 8;key A;frames 2");
            Assert.Equal("Left", Priv(Cc, "CurrentPostion").ToString());
            Assert.Equal(enumCurrentLanding.Left, Cc.currentLanding);
            p.Do("frames 60");
            Assert.InRange(Cc.transform.position.y, -0.5f, 0.5f);
        }

        [Fact]
        public void Jump_TwoPerLandingAThirdPressWaitsForALanding() {
            Play p = Level(2).Do("key UpArrow;frames 10;key UpArrow;frames 10");
            float v = Vy;
            p.Do("key UpArrow;frames 2");
            Assert.True(Vy < v);
            p.Do("frames 100;key UpArrow;frames 2");
            Assert.True(Vy > 6.1f);
        }

        [Fact]
        public void Jump_APressWithinTheFirst50MsOfAJumpIsDropped() {
            Play p = Level(2).Do("key UpArrow;frames 2;key UpArrow;frames 2");
            Assert.Equal(1, Priv(Cc, "jumpCount"));
            p.Do("frames 3;key UpArrow;frames 2");
            Assert.Equal(2, Priv(Cc, "jumpCount"));
        }

        [Theory]
        [InlineData(2, 60, enumSpeedType.normal)]
        [InlineData(2, 320, enumSpeedType.Fast)]
        [InlineData(8, 180, enumSpeedType.Slow)]
        public void Speed_RampsWithDistanceAndPickupsSetTheirSpeedType(int level, int frames, enumSpeedType type) {
            Level(level).Do("frames " + frames);
            Assert.Equal(type, CharacterState.Instance.currentSpeedType);
            float ramp = Ms.Speed + (Ms.maxSpeed - Ms.Speed) * Ms.totalMetersTraveld / Ms.TotalMeterCanBeTraveled;
            float expected = type == enumSpeedType.normal ? ramp : type == enumSpeedType.Fast ? Ms.Speed * 1.5f : Ms.Speed * 0.6f;
            Assert.Equal(expected, Ms.CurrentRunningSpeed, 1);
        }

        [Fact]
        public void Levels_AreNumberedAcrossGroupsFifteenAGroup() {
            Level(2, 2);
            Assert.Equal(17, LevelEditor.instance.CurrentLevel);
            Assert.Equal(16, Sp.currentLevelNo);
            Assert.Equal(new[] { "Start Block", "Hole Block", "Monsters Block", "Slow Block", "Gems Block" }, Names());
        }

        /// <summary>
        /// The rows pair a swipe (dx, dy) with its expected result. Wide right or left swipes move
        /// to lane 2 or -2. A mostly upward swipe jumps, and a mostly downward one does nothing. A
        /// move of 8 by 8 counts as a tap, which plays the Sword Swing sound.
        /// </summary>
        [Theory]
        [InlineData(100, 10, 2, false, false)]
        [InlineData(-100, 10, -2, false, false)]
        [InlineData(10, 100, 0, true, false)]
        [InlineData(10, -100, 0, false, false)]
        [InlineData(8, 8, 0, false, true)]
        [InlineData(0, 70, 0, true, false)]
        public void Swipes_AreClassifiedRightLeftJumpNoneOrTap(int dx, int dy, int x, bool jumped, bool fired) {
            Play p = Level(2);
            Swipe(p, dx, dy);
            Assert.Equal(x, X, 1);
            Assert.Equal(jumped, !Cc.isGrounded);
            Assert.Equal(fired, p.Saw("sound: Sword Swing"));
        }

        [Fact]
        public void Touch_ASwipeStepsALaneAsTheMouseDoesAndATapClosesAnOverlay() {
            Level(2).Do("touch Began 240 400;frames 1;touch Moved 200 400;frames 1;touch Moved 170 400;frames 1;touch Ended 170 400;frames 12");
            Assert.Equal(-2f, X, 1);
            Play p = new Play("Game").Do("frames 170");
            GameObject overlay = GameObject.Find("UI Root/Instruction Lane");
            p.Do("touch Began 240 400;frames 1;touch Ended 240 400;frames 20");
            Assert.False(overlay.activeSelf);
        }

        [Fact]
        public void Swipes_ASteepLeftUpSwipeJumpsWithoutFiring() {
            Play p = Level(2);
            Swipe(p, -30, 60);
            Assert.False(Cc.isGrounded);
            Assert.Equal(0f, X, 1);
            Assert.False(p.Saw("sound: Sword Swing"));
        }

        [Fact]
        public void Track_ALevelShorterThanTheTrackLoadsClosedByItsEndBlock() {
            Play p = Level(1);
            Assert.Equal(new[] { "Start Block", "Tutorial Lane Block", "Tutorial Jump Block", "Tutorial Fire Block", "End Block" }, Names());
            Assert.True(Sp.isLastBlockSpawn);
            Assert.False(p.Saw("error:"));
        }

        [Fact]
        public void Track_ALevelOfNPrefabsRunsExactlyThoseBlocksWithinItsDistance() {
            Play p = Level(2);
            List<GameObject> seen = new List<GameObject>();
            for (int i = 0; i < 1500 && !Ms.isStopMove; i++) {
                seen.AddRange(Sp.Blocks.Where(b => !seen.Contains(b)));
                p.Do("frames 1");
            }
            Assert.True(Ms.isStopMove && Cc.isGameOver);
            List<string> names = seen.Select(Name).ToList();
            Assert.Equal(new[] { "Start Block" }.Concat(Sp._LevelDifficulty[1].BlockPreFabs.Select(b => b.name)).Concat(new[] { "End Block" }), names);
            Assert.True(Ms.totalMetersTraveld <= Ms.TotalMeterCanBeTraveled);
        }
    }
}
