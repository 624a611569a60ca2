using System;
using System.Collections.Generic;
using UnityEngine;

namespace Example {
    /// <summary>The build settings: scene names in build-index order and their builders.</summary>
    public static class Scenes {
        static readonly List<string> names = new List<string>();

        public static void Register() {
            names.Clear();
            Add("Splash", Splash.Build);             // 0: first scene; Click loads index 1
            Add("Entry_Page", Menus.EntryPage);      // 1: ButtonEntryPage.sceneName; NavigationButtons' menu loads 1 with HomeButtonPressedInGame
            Add("Level_Manager", Menus.LevelManager); // 2: EntryPageTool.sceneName; NavigationButtons' menu loads 2 otherwise
            Add("Game", GameScene.Build);            // 3: BridgeScreen, ButtonClickEvent load "Game"; ExampleScript counts levels from index 3
            Add("Bridge", Menus.Bridge);             // 4: loads "Game" by name, nothing loads it by index
            Add("GameFinish", Menus.GameFinish);     // 5: NavigationButtons.gameFinishScene after the last level
            Add("Tutorial", Tools.Tutorial);         // tool scenes: loaded by name from the start only
            Add("Recorder", Tools.Recorder);
            Add("Splines", Tools.Splines);
            Add("Terrain", Tools.Terrain);
            Add("LevelCompletedTest", Screens.LevelCompletedTest);
            Add("ExampleLevel", Screens.ExampleLevel);
            Add("AppSpot", Screens.AppSpot);
            Add("Effects", Effects.Build);
            Add("GameEndless", GameScene.BuildEndless); // the game in endless mode (distance tiers)
        }

        static void Add(string name, Action build) { names.Add(name); Host.AddScene(name, build); }

        /// <summary>A scene name, or the name of a build index.</summary>
        public static string NameOf(string sceneOrIndex) {
            int i;
            return int.TryParse(sceneOrIndex, out i) && i >= 0 && i < names.Count ? names[i] : sceneOrIndex;
        }
    }
}
