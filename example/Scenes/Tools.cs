/*
 * Builds the tool test scenes: the tutorial hand, the pointer hand recorder, a spline track with
 * its animators, and an endless terrain runner. TutorialHand is shared by Tutorial and Recorder.
 * Every scene starts with the orthographic Kit camera, and the others are built from plain quads
 * and empty objects.
 */
using UnityEngine;

namespace Example {
    /// <summary>Tool scenes: tutorial hand, pointer hand recorder, splines, endless terrain.</summary>
    public static class Tools {
        /// <summary>The tutorial hand: one move from its Inspector transforms; HandTest prints the hand's messages.</summary>
        public static void Tutorial() {
            Kit.Camera();
            FenteRen.Hand h = TutorialHand();
            // The start sits 3 units below the centre and the end 3 units above it, both inside
            // the 10-unit-high view.
            h.startTransform = Build.Obj("HandStart", null, new Vector3(0, -3, 0)).transform;
            h.endTransform = Build.Obj("HandEnd", null, new Vector3(0, 3, 0)).transform;
            Kit.Obj<HandTest>("Tutorial Button", null, new Vector3(0, 2, 0));
        }

        static FenteRen.Hand TutorialHand() {
            // At z -1 the hand sits nearer the camera at z -10 than the z 0 quads.
            GameObject hand = Kit.Quad("TUTORIAL Hand", null, new Vector3(0, 0, -1), 1, 1);
            FenteRen.Hand h = Kit.Add<FenteRen.Hand>(hand);
            // The fingertip offset is local to the hand, and because the hand's scale is 1 the
            // offset is the same in world units.
            h.fingerPoint = Build.Obj("FingerPoint", hand, new Vector3(-0.3f, 0.5f, 0)).transform;
            h.seconds = 1f;
            return h;
        }

        /// <summary>The recorder: the tutorial hand replays the recording in Resources; an open pointer hand
        /// follows the mouse, the pressed one clicks through ClickController at its fingertip.</summary>
        public static void Recorder() {
            Kit.Camera();
            // Only the hand's body is built here; Recorder sets no start or end transforms on it.
            TutorialHand();
            Kit.Obj<replayAtStart>("Replay", null, Vector3.zero);
            Kit.Obj<HandTest>("Recorded Button", null, Vector3.zero);
            // Depth 1 draws this camera after the main one at depth 0. Being untagged, it leaves
            // the first camera as the MainCamera.
            Camera handCam = Kit.Camera("TUTORIAL CameraHand", "Untagged", 1);
            // Both pointer hands share handCam; false builds the open hand first, then true builds
            // the pressed one.
            foreach (bool pressed in new[] { false, true }) {
                GameObject go = Kit.Quad(pressed ? "PointerHandClick" : "PointerHand", null, Vector3.zero, 1, 1);
                Hand h = Kit.Add<Hand>(go);
                h.myCamera = handCam;
                h.iAmHandClick = pressed;
                h.standardPointer = false;
                if (pressed) {
                    // Only the pressed hand gets a Fingertip child and a ClickController.
                    Build.Obj("Fingertip", go, Vector3.zero);
                    Kit.Add<ClickController>(go).debugMessages = true;
                }
            }
            // At z 5 the box is behind the z 0 objects as the camera looks along +z.
            GameObject box = Kit.Quad("Clickable Box", null, new Vector3(1.5f, 2, 5), 2, 2);
            box.AddComponent<BoxCollider>();
        }

        /// <summary>A closed four-node spline and the five animators that ride it.</summary>
        public static void Splines() {
            // Moving the camera to x 2.5, y 2.5 centres the 5 by 5 square of nodes in view.
            Kit.Camera().transform.position = new Vector3(2.5f, 2.5f, -10);
            Spline spline = Kit.Obj<Spline>("Spline", null, Vector3.zero);
            // The fifth node repeats the first, which closes the loop.
            Vector3[] nodes = { new Vector3(0, 0, 0), new Vector3(5, 0, 0), new Vector3(5, 5, 0), new Vector3(0, 5, 0), new Vector3(0, 0, 0) };
            for (int i = 0; i < nodes.Length; i++) {
                SplineNode n = Kit.Obj<SplineNode>("Node" + i, spline.gameObject, nodes[i]);
                // Spreads values evenly along the nodes: i over 4 gives 0, 0.25, 0.5, 0.75 and 1.
                n.customValue = i / (float)(nodes.Length - 1);
                // Each node turns 90 degrees more about z: 0, 90, 180, 270, 360.
                n.transform.rotation = Quaternion.Euler(0, 0, 90 * i);
            }
            SplineAnimator runner = Kit.Obj<SplineAnimator>("SplineAnimator", null, Vector3.zero, a => { a.spline = spline; a.speed = 0.25f; });
            // Follows the runner's transform, not a fixed point, with an offset of 0.25.
            Kit.Obj<SplineAnimatorClosestPoint>("ClosestPoint", null, Vector3.zero, a => { a.spline = spline; a.target = runner.transform; a.offset = 0.25f; });
            GameObject colored = Kit.Quad("CustomValue", null, Vector3.zero, 0.5f, 0.5f);
            // Gives the quad a new material, built from the Diffuse shader, as its shared
            // material.
            colored.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
            SplineAnimatorCustomValue cv = Kit.Add<SplineAnimatorCustomValue>(colored);
            cv.spline = spline;
            cv.speed = 0.1f;
            GameObject body = Build.Obj("GravityBody", null, new Vector3(2.5f, 6.5f, 0));
            // A drag of 5 slows the body quickly.
            body.AddComponent<Rigidbody>().drag = 5;
            Kit.Add<SplineGravitySimulator>(body).spline = spline;
            Kit.Obj<CarAnimator>("Car", null, Vector3.zero, c => { c.spline = spline; c.speed = 0.5f; });
        }

        /// <summary>The endless terrain: MoveForward runs along z and WorldFactory lays pieces ahead of it.</summary>
        public static void Terrain() {
            Kit.Camera();
            GameObject piece = Host.CreatePrefab("TerrainPiece");
            // The piece is 50 units long along z.
            piece.transform.localScale = new Vector3(10, 1, 50);
            piece.AddComponent<MeshRenderer>();
            // sizeOfPlane matches the 50-unit z scale set above.
            Kit.Add<SingleTerrainTag>(piece).sizeOfPlane = 50;
            Kit.Obj<WorldFactoryForward>("WorldFactory", null, Vector3.zero, f => { f.elementPrefab = piece; f.terrainCount = 3; });
            // The runner starts 1 unit above the terrain pieces at y 0.
            Kit.Obj<MoveForward>("Runner", null, new Vector3(0, 1, 0));
        }
    }
}
