using DraraDor;
using UnityEngine;

namespace Example {
    /// <summary>Screen test scenes: the level-completed window (TestValues), ExampleScript's level end, the appspot icon.</summary>
    public static class Screens {
        /// <summary>TestValues' window creates the level-completed screen as a success or a failure.</summary>
        public static void LevelCompletedTest() {
            Kit.Camera();
            Splash.GlobalVariables();
            Splash.AppSpotObject(null, false);   // LevelCompleted switches it on
            Kit.Obj<TestValues>("TestValues", null, Vector3.zero, t => {
                t.levelCompletedPrefab = GameScene.LevelCompletedPrefab();
                t.backgroundTex2D = Kit.Tex("test background", 480, 800);
                t.stars = 2;
                t.score = 387;
                t.secondsCountPoints = 3;
            });
        }

        /// <summary>A level end: the player falls into ExampleScript's trigger; stars by time, next-level button.</summary>
        public static void ExampleLevel() {
            Kit.Camera();
            GameObject next = Kit.Quad("NextLevel", null, new Vector3(0, -3, 0), 2, 1);
            next.SetActive(false);
            ExampleScript es = Kit.Obj<ExampleScript>("Finish", null, Vector3.zero);
            es.nextlevel = next;
            es.congratulations = Kit.Obj<GUITexture>("Congratulations", null, Vector3.zero, g => g.enabled = false);
            es.failed = Kit.Obj<GUITexture>("Failed", null, Vector3.zero, g => g.enabled = false);
            BoxCollider trigger = es.gameObject.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = new Vector3(4, 1, 4);
            GameObject player = Kit.Quad("Player", null, new Vector3(0, 4, 0), 1, 1);
            player.AddComponent<BoxCollider>();
            player.AddComponent<Rigidbody>();
        }

        /// <summary>The cross-promotion icon with the app's settings, and About's version string.</summary>
        public static void AppSpot() {
            Kit.Camera();
            Splash.GlobalVariables();
            Splash.AppSpotObject(null);
            Kit.Obj<About>("About", null, Vector3.zero);
        }
    }
}
