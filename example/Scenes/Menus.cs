using System.Collections.Generic;
using JalbeNor;
using UnityEngine;

namespace Example {
    /// <summary>The menu scenes: entry page, level manager, bridge, game finish.</summary>
    public static class Menus {
        /// <summary>EntryPageTool builds the portrait or landscape page; the level manager waits inactive
        /// in the same scene (LEVEL_MANAGER_PORTRAIT) for Play or the home-button skip.</summary>
        public static void EntryPage() {
            Kit.Camera();
            Kit.Obj<QualatraTools.TextTool>("TextTool", null, Vector3.zero);
            Kit.Obj<GalneNex.EntryPageTool>("EntryPageTool", null, Vector3.zero, t => {
                t.portraitPrefab = EntryPagePrefab("ENTRY_PAGE_PORTRAIT", 1);
                t.landscapePrefab = EntryPagePrefab("ENTRY_PAGE_LANDSCAPE", 0);
            });
            LevelManagerUi().SetActive(false);
            Kit.Music("Menu Music");
        }

        static GameObject EntryPagePrefab(string name, float y) {
            GameObject page = Host.CreatePrefab(name);
            Kit.Obj<BannerLevelManager>("Banner", page, new Vector3(0, 4.2f, 0), b => b.text = "Entry Page");
            GameObject bar = Kit.Quad("SpeedSlider", page, new Vector3(0, y, 0), 4, 0.2f);
            GameObject knob = Kit.Quad("Knob", null, new Vector3(0, y, 0), 0.6f, 0.6f);
            knob.transform.parent = bar.transform;   // keeps its world size: local x -0.5..0.5 spans the bar
            GalneNex.Slider s = Kit.Add<GalneNex.Slider>(knob);
            s.sliderName = "Speed";
            s.leftLimitX = 0.5f;
            s.rightLimitX = -0.5f;
            ButtonEntryPage play = Kit.Add<ButtonEntryPage>(Kit.Quad("Play", page, new Vector3(0, -3, 0), 2, 1));
            play.sceneName = "Level_Manager";
            play.activatePrefabInScene = "LEVEL_MANAGER";
            return page;
        }

        /// <summary>The level manager scene: the same screen, shown at once.</summary>
        public static void LevelManager() {
            Kit.Camera();
            Kit.Obj<QualatraTools.TextTool>("TextTool", null, Vector3.zero);
            LevelManagerUi();
            Kit.Music("Menu Music");
        }

        /// <summary>Two group pages (4 groups, then 2 coming soon), back and entry-page buttons, banner, TestGUI.</summary>
        static GameObject LevelManagerUi() {
            GameObject root = Build.Obj("LEVEL_MANAGER_PORTRAIT");
            JalbeNor.LevelManager lm = Kit.Obj<JalbeNor.LevelManager>("LevelManager", root, Vector3.zero);
            for (int p = 0; p < 2; p++) {
                GroupPage page = Kit.Obj<GroupPage>("GroupPage" + (p + 1), root, new Vector3(6 * p, 0, 0));
                lm.groupPages.Add(page);
                for (int i = 0; i < (p == 0 ? 4 : 2); i++) {
                    int n = p * 4 + i + 1;
                    GameObject g = Kit.Quad("Group" + n, page.gameObject, new Vector3(i % 2 == 0 ? -1.5f : 1.5f, i < 2 ? 2 : -1, 0), 2.4f, 2.4f);
                    Group group = Kit.Add<Group>(g);
                    group.groupNumber = n;
                    group.levelsCount = 15;
                    group.isComingSoon = p == 1;
                    Kit.Quad("Lock", g, Vector3.zero, 0.4f, 0.4f);
                    Kit.Quad("Completed", g, new Vector3(0.3f, 0.3f, 0), 0.3f, 0.3f).GetComponent<Renderer>().enabled = false;
                }
            }
            Kit.Add<BackToGroups>(Kit.Quad("BackToGroups", root, new Vector3(-2.2f, -4.2f, 0), 1.2f, 0.8f));
            Kit.Add<ButtonEntryPage>(Kit.Quad("ButtonEntryPage", root, new Vector3(2.2f, -4.2f, 0), 1.2f, 0.8f));
            Kit.Obj<BannerLevelManager>("Banner", root, new Vector3(0, 4.2f, 0), b => b.text = "Choose a group");
            Kit.Obj<TestGUI>("TestGUI", root, Vector3.zero);
            return root;
        }

        /// <summary>BridgeScreen hides its loading picture and loads the game after GameLoadTime.</summary>
        public static void Bridge() {
            Kit.Camera();
            Kit.Obj<BridgeScreen>("BridgeScreen", null, Vector3.zero, b => b.g = Kit.Quad("Loading", null, Vector3.zero, 4, 2));
            Kit.Music("Menu Music");
        }

        /// <summary>After the last level: its own music and a button back to the entry page.</summary>
        public static void GameFinish() {
            Kit.Camera();
            Kit.Music("Finish Music");
            Kit.Add<ButtonEntryPage>(Kit.Quad("Back To Menu", null, new Vector3(0, -3, 0), 2, 1));
        }
    }
}
