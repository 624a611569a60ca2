/*
 * Checks the menu, level-select and level-completed screens and the preferences they write, using
 * the same Play session of scene name, preference string and scripted commands. The End helper
 * opens the LevelCompletedTest scene, whose window buttons create a win or fail screen, so win and
 * fail handling can be checked without playing a level. The win score there is 387. Assertions
 * read PlayerPrefs and LevelManager's static getters, so they see what the screens wrote during
 * the run.
 */
using System.Linq;
using DraraDor;
using JalbeNor;
using UnityEngine;
using Xunit;

namespace Tests {
    public class ScreensTests {
        static int Pref(string key) { return UnityEngine.PlayerPrefs.GetInt(key); }

        /// <summary>The level-completed test scene after one click on its window (Success or Fail).</summary>
        static Play End(string result, string prefs = null, int frames = 2) {
            return new Play("LevelCompletedTest", prefs).Do("frames 2;click \"Create Level " + result + "\";frames " + frames);
        }

        /// <summary>
        /// Takes the last GUI line starting "label (" and parses the text after its ": ", so the
        /// latest drawn label counts; a line without a number there throws.
        /// </summary>
        static int ShownScore(Play p) { return int.Parse(p.Gui().Last(l => l.StartsWith("label (")).Split(": ")[1]); }

        static void Tap(Play p, int x, int y, int after) { p.Do("mouse " + x + " " + y + ";press;frames 1;release;frames " + after); }

        [Fact]
        public void LevelCompleted_WinShowsStarsRecordUnlocksAndPlaysItsClips() {
            // 110 frames let the star, record and sound sequence finish. The win gives two stars,
            // stores a record of 387 for group 1 level 1 and unlocks level 2, and LastLevelPlayed
            // reads 0.
            Play p = End("Success", null, 110);
            LevelCompleted lc = LevelCompleted.instance;
            Assert.True(lc.star_1.activeSelf && lc.star_2.activeSelf && !lc.star_3.activeSelf);
            Assert.True(lc.newRecord.activeSelf);
            Assert.Equal(387, Pref("LevelCompleted-new-record-1-1"));
            Assert.Equal(2, LevelManager.GetLastUnlockedLevelInGroup(1));
            Assert.Equal(0, Pref("LastLevelPlayed"));
            foreach (string s in new[] { "Level Complete", "Star 1", "Star 2", "New Record" }) Assert.True(p.Saw("sound: " + s), s);
            Assert.False(p.Saw("sound: Star 3") || p.Saw("sound: Game Over"));
        }

        [Fact]
        public void LevelCompleted_ScoreCountsUpOverSecondsCountPoints() {
            // At 90 frames the counter is partway up, somewhere from 150 to 230; 100 frames later
            // it rests at 387.
            Play p = End("Success", null, 90);
            int half = ShownScore(p);
            Assert.InRange(half, 150, 230);
            p.Do("frames 100");
            Assert.Equal(387, ShownScore(p));
        }

        [Fact]
        public void LevelCompleted_FailHidesStarsAndScoreAndPlaysOnlyGameOver() {
            // A fail shows the Failed Background texture and leaves level 2 locked, and
            // LastLevelPlayed reads 5.
            Play p = End("Fail", null, 80);
            LevelCompleted lc = LevelCompleted.instance;
            Assert.False(lc.star_1.activeSelf || lc.star_2.activeSelf || lc.newRecord.activeSelf || lc.scoreText.gameObject.activeSelf);
            Assert.Equal("Failed Background", lc.backgroundRenderer.material.GetTexture("_MainTex").name);
            Assert.Equal(5, Pref("LastLevelPlayed"));
            Assert.Equal(1, LevelManager.GetLastUnlockedLevelInGroup(1));
            Assert.True(p.Saw("sound: Game Over"));
            Assert.False(p.Saw("sound: Level Complete") || p.Saw("sound: Star"));
        }

        [Fact]
        public void LevelCompleted_MenuButtonOpensTheGroupsLevelsWithStars() {
            Play p = End("Success", null, 2);
            // A tap at x 384 is Menu. It sets HomeButtonPressedInGame, and Level_Manager opens on
            // the group's level list with stars instead of on the groups.
            Tap(p, 384, 200, 30);
            Assert.True(p.Saw("scene: Level_Manager"));
            Assert.Equal(1, Pref("HomeButtonPressedInGame"));
            Assert.Equal(LevelManager.Mode.ShowLevels, LevelManager.instance.mode);
            var gui = p.Gui();
            Assert.Contains("label: 2 stars", gui);
            Assert.Contains("button: 2", gui);
            Assert.Contains("label: 3 locked", gui);
        }

        [Fact]
        public void TestValues_WindowReplacesTheScreenOnEachCreate() {
            Play p = new Play("LevelCompletedTest").Do("frames 2");
            var gui = p.Gui();
            Assert.Contains("window: Level Completed", gui);
            Assert.Contains("button: Create Level Fail", gui);
            // Creating a success screen and then a fail screen leaves a single LevelCompleted, and
            // it is the fail one with no stars.
            p.Do("click \"Create Level Success\";frames 2;click \"Create Level Fail\";frames 5");
            Assert.Single(Object.FindObjectsOfType(typeof(LevelCompleted)));
            Assert.False(LevelCompleted.instance.star_1.activeSelf);
        }

        [Fact]
        public void ExampleScript_FinishGivesStarsByTimeAndNextLevel() {
            Play p = new Play("ExampleLevel");
            GameObject second = new GameObject("Second Body");   // a second collider falls in as well
            second.transform.position = new Vector3(1, 6, 0);
            second.AddComponent<BoxCollider>();
            second.AddComponent<Rigidbody>();
            // Within 60 frames both bodies have reached Finish and been destroyed. The finish
            // gives three stars, saves them for group 1 level 1 and moves on to level 2.
            p.Do("frames 60");
            Assert.Equal(3, p.Get<ExampleScript>("Finish").starsNumber);
            Assert.True(p.Get<ExampleScript>("Finish").nextlevel.activeSelf);
            Assert.Null(GameObject.Find("Player"));
            Assert.Null(GameObject.Find("Second Body"));
            Assert.Equal(3, LevelManager.GetStars(1, 1));
            Assert.Equal(2, LevelManager.GetLastUnlockedLevelInGroup(1));
            Assert.Equal(2, LevelManager.GetCurrentLevelInCurrentGroup());
        }

        [Fact]
        public void Splash_TapLoadsBuildIndexOne() {
            Play p = new Play("Splash").Do("frames 2");
            // The splash waits for input, and a press loads Entry_Page.
            Assert.False(p.Saw("scene: Entry_Page"));
            p.Do("press;frames 2");
            Assert.True(p.Saw("scene: Entry_Page"));
        }

        [Fact]
        public void Bridge_LoadsTheGameAfterGameLoadTime() {
            // The bridge loads Game only after its load time, which is past 880 frames and within
            // 910.
            Play p = new Play("Bridge").Do("frames 880");
            Assert.False(p.Saw("scene: Game"));
            p.Do("frames 30");
            Assert.True(p.Saw("scene: Game"));
        }

        [Fact]
        public void EntryPage_FpsWindowAndModeSwitch() {
            // 40 frames give the FPS counter time to settle. The Landscape button swaps the
            // portrait root for the landscape one, and the button then offers Portrait.
            Play p = new Play("Entry_Page").Do("frames 40");
            var gui = p.Gui();
            Assert.Contains("window: Entry Page Tool", gui);
            Assert.Contains("label: FPS: 60", gui);
            Assert.NotNull(GameObject.Find("ENTRY_PAGE_PORTRAIT"));
            p.Do("click Landscape;frames 2");
            Assert.Null(GameObject.Find("ENTRY_PAGE_PORTRAIT"));
            Assert.NotNull(GameObject.Find("ENTRY_PAGE_LANDSCAPE"));
            Assert.Contains("button: Portrait", p.Gui());
        }

        [Fact]
        public void EntryPage_SliderDragStoresThePercent() {
            Play p = new Play("Entry_Page").Do("frames 2");
            Assert.Contains(p.Gui(), l => l.EndsWith(": 50.00%"));
            // Dragging the slider 60 pixels right from x 240 changes the stored Speed pref from 50
            // to 31.25, which is shown as a percent with two decimals.
            p.Do("mouse 240 480;press;frames 1;mouse 300 480;frames 1;release;frames 1");
            Assert.Equal(31.25f, UnityEngine.PlayerPrefs.GetFloat("Speed"), 2);
            Assert.Contains(p.Gui(), l => l.EndsWith(": 31.25%"));
        }

        [Fact]
        public void EntryPage_PlayButtonShowsTheLevelManager() {
            Play p = new Play("Entry_Page").Do("frames 2");
            Assert.Null(GameObject.Find("LEVEL_MANAGER_PORTRAIT"));
            Tap(p, 240, 160, 20);
            Assert.NotNull(GameObject.Find("LEVEL_MANAGER_PORTRAIT"));
            Assert.Null(GameObject.Find("ENTRY_PAGE_PORTRAIT"));
        }

        [Fact]
        public void EntryPage_HomeFlagSkipsToTheLevelManager() {
            // When HomeButtonPressedInGame is set, Entry_Page opens the level manager straight
            // away.
            new Play("Entry_Page", "HomeButtonPressedInGame=1").Do("frames 2");
            Assert.NotNull(GameObject.Find("LEVEL_MANAGER_PORTRAIT"));
            Assert.Null(GameObject.Find("ENTRY_PAGE_PORTRAIT"));
        }

        /// <summary>
        /// A mark counts as shown when its Renderer is enabled; the object stays in the scene
        /// either way.
        /// </summary>
        static bool Shown(string path) { return GameObject.Find("LEVEL_MANAGER_PORTRAIT/GroupPage1/" + path).GetComponent<Renderer>().enabled; }

        [Fact]
        public void LevelManager_GroupsShowLocksCompletedMarksAndBanner() {
            // With 16 levels unlocked, group 1 shows as completed. IsUnlocked_Group_2 opens group
            // 2 with neither mark, and group 3 stays locked.
            Play p = new Play("Level_Manager", "LastUnlockedLevel_Group_1=16 IsUnlocked_Group_2=1").Do("frames 2");
            Assert.False(Shown("Group1/Lock"));
            Assert.True(Shown("Group1/Completed"));
            Assert.False(Shown("Group2/Lock") || Shown("Group2/Completed"));
            Assert.True(Shown("Group3/Lock"));
            Assert.Contains(p.Gui(), l => l.StartsWith("label (") && l.EndsWith(": Choose a group"));
        }

        [Fact]
        public void LevelManager_PagesSlideToTheChosenPage() {
            // The > button slides the pages 6 units left over 120 frames, and < slides them back.
            Play p = new Play("Level_Manager").Do("frames 2;click >;frames 120");
            Assert.Equal(-6f, p.Get<GroupPage>("GroupPage1").transform.position.x, 1);
            Assert.Equal(0f, p.Get<GroupPage>("GroupPage2").transform.position.x, 1);
            p.Do("click <;frames 120");
            Assert.Equal(0f, p.Get<GroupPage>("GroupPage1").transform.position.x, 1);
        }

        [Fact]
        public void LevelManager_GroupShowsItsLevelsPageByPageAndBackReturns() {
            // A tap on the first group replaces the group pages with a level list. With two levels
            // unlocked, level 2 is a button and 3 is locked; the next page reaches 15, and the
            // back tap at (64, 64) brings the groups back.
            Play p = new Play("Level_Manager", "LastUnlockedLevel_Group_1=2").Do("frames 2");
            Tap(p, 120, 560, 20);
            Assert.Equal(LevelManager.Mode.ShowLevels, LevelManager.instance.mode);
            Assert.Null(GameObject.Find("GroupPage1"));
            var gui = p.Gui();
            Assert.Contains("button: 2", gui);
            Assert.Contains("label: 3 locked", gui);
            p.Do("click >;frames 2");
            Assert.Contains("label: 15 locked", p.Gui());
            Tap(p, 64, 64, 2);
            Assert.Equal(LevelManager.Mode.ShowGroups, LevelManager.instance.mode);
            Assert.NotNull(GameObject.Find("GroupPage1"));
        }

        [Fact]
        public void LevelManager_PickingALevelLoadsTheGame() {
            // Picking level 2 of group 1 loads Game within a frame and stores the group and level.
            Play p = new Play("Level_Manager", "LastUnlockedLevel_Group_1=3").Do("frames 2");
            Tap(p, 120, 560, 20);
            p.Do("click 2;frames 1");
            Assert.True(p.Saw("scene: Game"));
            Assert.Equal(2, LevelManager.GetCurrentLevelInCurrentGroup());
            Assert.Equal(1, LevelManager.GetCurrentGroup());
        }

        [Fact]
        public void TestGUI_LevelButtonSetsGroupAndLevelAndLoadsIndexOne() {
            // The TestGUI level button sets group 2 and level 2 and loads Entry_Page.
            Play p = new Play("Level_Manager").Do("frames 2;click \"Level 2\" 2;frames 2");
            Assert.Equal(2, LevelManager.GetCurrentGroup());
            Assert.Equal(2, LevelManager.GetCurrentLevelInCurrentGroup());
            Assert.True(p.Saw("scene: Entry_Page"));
        }

        /// <summary>
        /// Each row gives the prefs, the group played, the LastLevelPlayed code, the current group
        /// and level afterwards, the played group's last unlocked level and whether the next group
        /// opens. Winning level 15 moves to group 2 level 1 with code 1. In group 4 with group 5
        /// coming soon, the level stays 15 and the code is 99. Replaying level 3 moves to level 4
        /// but leaves 7 unlocked. LastLevelPlayed=5 is set first, so every win must overwrite it.
        /// </summary>
        [Theory]
        [InlineData("CurrentLevel=1", 1, 0, 1, 2, 2, false)]                                  // next level in the group
        [InlineData("CurrentLevel=15 LastUnlockedLevel_Group_1=15", 1, 1, 2, 1, 16, true)]    // last level: next group
        [InlineData("CurrentGroupLevel=4 CurrentLevel=15 LastUnlockedLevel_Group_4=15 IsUnlocked_Group_4=1 IsComingSoon_Group_5=1", 4, 99, 4, 15, 16, false)]
        [InlineData("CurrentLevel=3 LastUnlockedLevel_Group_1=7", 1, 0, 1, 4, 7, false)]      // replay: no unlock
        public void Win_UnlocksAndSetsLastLevelPlayedCode(string prefs, int played, int code, int group, int level, int unlocked, bool nextGroupOpen) {
            End("Success", prefs + " LastLevelPlayed=5");
            Assert.Equal(code, Pref("LastLevelPlayed"));
            Assert.Equal(group, LevelManager.GetCurrentGroup());
            Assert.Equal(level, LevelManager.GetCurrentLevelInCurrentGroup());
            Assert.Equal(unlocked, LevelManager.GetLastUnlockedLevelInGroup(played));
            Assert.Equal(nextGroupOpen, LevelManager.IsUnlockedGroup(played + 1));
        }

        [Theory]
        [InlineData(1, 2)]
        [InlineData(3, 3)]
        public void Win_StarsAreOnlyRaised(int saved, int after) {
            // The win earns two stars, so a saved 1 rises to 2 and a saved 3 stays 3.
            End("Success", "Stars_Group_1_Level_1=" + saved);
            Assert.Equal(after, LevelManager.GetStars(1, 1));
        }

        [Theory]
        [InlineData(386, true)]
        [InlineData(387, false)]
        public void Win_NewRecordOnlyWhenStrictlyHigher(int saved, bool record) {
            // The score is 387, so a saved 386 is beaten and overwritten. An equal 387 gives no
            // record and no sound, and the saved value is kept.
            Play p = End("Success", "LevelCompleted-new-record-1-1=" + saved, 110);
            Assert.Equal(record, LevelCompleted.instance.newRecord.activeSelf);
            Assert.Equal(record, p.Saw("sound: New Record"));
            Assert.Equal(record ? 387 : saved, Pref("LevelCompleted-new-record-1-1"));
        }

        [Fact]
        public void LevelLog_ToldWhetherTheLevelWasWon() {
            // The win on level 4 advances the current level to 5, so the later fail logs a=5 with
            // s=n; p.ToString is passed as the failure message.
            Play p = End("Success", "CurrentLevel=4 LastUnlockedLevel_Group_1=4", 2).Do("click \"Create Level Fail\";frames 5");
            Assert.True(p.Saw("server: level log a=4 g=1 s=y "), p.ToString());
            Assert.True(p.Saw("server: level log a=5 g=1 s=n "), p.ToString());
        }
    }
}
