/*
 * Each test loads a named scene into a Play, advances it with semicolon-separated commands such as
 * frame counts, mouse positions and presses, and then checks the recorded messages and the state
 * of named scene objects. Later Do calls on the same Play continue from where earlier ones
 * stopped, so message counts add up across calls. A new Play starts the scene again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
    public class ToolsTests {
        /// <summary>
        /// GameObject.Find returns null when no active object has the name, so a missing object
        /// fails the test with a NullReferenceException rather than an assertion message.
        /// </summary>
        static Vector3 Pos(string path) { return GameObject.Find(path).transform.position; }

        [Fact]
        public void TutorialHand_MovesStartToEndSendingDownDragUp() {
            Play p = new Play("Tutorial").Do("frames 2");
            Assert.True(p.Saw("Tutorial Button: On Down Message"));
            Assert.True(Vector3.Distance(Pos("FingerPoint"), Pos("HandStart")) < 0.2f);
            Assert.False(p.Saw("On Up Message"));
            p.Do("frames 80");
            // The drag count is only bounded from below, so any pace above 30 drag messages in 80
            // frames passes; the up message must arrive exactly once.
            Assert.True(p.Count("Tutorial Button: On Drag Message") > 30);
            Assert.Equal(1, p.Count("Tutorial Button: On Up Message"));
            Assert.True(Vector3.Distance(Pos("FingerPoint"), Pos("HandEnd")) < 0.5f);
            Assert.False(p.Get<Renderer>("TUTORIAL Hand").enabled);
        }

        [Fact]
        public void Recorder_ReplaysEachRecordedMoveInTurn() {
            Play p = new Play("Recorder").Do("frames 60");
            Assert.Equal(1, p.Count("Recorded Button: On Down Message"));
            p.Do("frames 240");
            // Counts are cumulative: after 300 frames in total, three downs and three ups are
            // expected.
            Assert.Equal(3, p.Count("Recorded Button: On Down Message"));
            Assert.Equal(3, p.Count("Recorded Button: On Up Message"));
        }

        [Fact]
        public void PointerHand_OpenHandFollowsMouseAndPressedHandShowsWhileHeld() {
            Play p = new Play("Recorder").Do("mouse 240 400;frames 1");
            Assert.True(Vector3.Distance(new Vector3(0, 0, 1), Pos("PointerHand")) < 0.01f);
            // An x of 99999 is what the test takes as the hidden position of a hand.
            Assert.Equal(99999f, Pos("PointerHandClick").x);
            p.Do("mouse 360 560;press;frames 2");
            // Together with the first check, this fixes the screen-to-world mapping: moving from
            // (240,400) to (360,560) is 120 and 160 pixels, giving 1.5 and 2 units, which is 80
            // pixels per unit.
            Assert.True(Vector3.Distance(new Vector3(1.5f, 2, 1), Pos("PointerHandClick")) < 0.01f);
            Assert.Equal(99999f, Pos("PointerHand").x);
        }

        [Fact]
        public void ClickController_OnePressClicksOnceWhatLiesUnderTheFingertip() {
            Play p = new Play("Recorder").Do("mouse 360 560;press;frames 4");
            Assert.Equal(1, p.Count("KLICK"));
            Assert.Equal(1, p.Count("raycatch Clickable Box"));
            // The second press yields a second KLICK, but the raycatch total stays at 1.
            p.Do("release;frames 2;mouse 60 100;press;frames 2");
            Assert.Equal(2, p.Count("KLICK"));
            Assert.Equal(1, p.Count("raycatch"));
        }

        [Fact]
        public void Splines_FiveAnimatorsRideTheSpline() {
            Play p = new Play("Splines").Do("frames 60");
            Spline s = p.Get<Spline>("Spline");
            Assert.True(Vector3.Distance(new Vector3(5, 0, 0), Pos("SplineAnimator")) < 0.05f);
            Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 90), GameObject.Find("SplineAnimator").transform.rotation) < 1);
            Assert.True(Vector3.Distance(new Vector3(5, 5, 0), Pos("ClosestPoint")) < 0.05f);
            Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 180), GameObject.Find("ClosestPoint").transform.rotation) < 1);
            Transform cv = GameObject.Find("CustomValue").transform;
            Assert.True(Vector3.Distance(s.GetPositionOnSpline(0.1f), cv.position) < 0.05f);
            Color c = cv.GetComponent<Renderer>().material.color;
            // A custom value of 0.1 is expected as blue 0.1 and red 0.9 with no green; the colour
            // is printed if the check fails.
            Assert.True(Mathf.Abs(c.b - 0.1f) < 0.01f && Mathf.Abs(c.r - 0.9f) < 0.01f && c.g == 0, c.ToString());
            Assert.True(Vector3.Distance(new Vector3(5.25f, 5, 0), Pos("Car")) < 0.05f);
            // A fresh Play restarts the scene, so the gravity body is checked after only 15
            // frames.
            p = new Play("Splines").Do("frames 15");
            Rigidbody body = p.Get<Rigidbody>("GravityBody");
            Assert.True(!body.useGravity && body.velocity.y < -0.5f && body.position.y < 6.5f);
        }

        [Fact]
        public void Spline_ClosestPointParamFindsTheNearestPointOfTheCurve() {
            Spline s = new Play("Splines").Get<Spline>("Spline");
            foreach (Vector3 target in new[] { new Vector3(6, 1.234f, 0), new Vector3(2.345f, -1, 0), new Vector3(-1, 0.3f, 0) }) {
                // Brute force over 20001 samples of t in [0,1], spaced 5e-5 apart, gives the
                // reference parameter; the tolerance of 2e-4 allows four sample steps.
                float best = Enumerable.Range(0, 20001).Select(i => i / 20000f).OrderBy(t => (s.GetPositionOnSpline(t) - target).sqrMagnitude).First();
                Assert.InRange(s.GetClosestPointParam(target, 5, 0, 1, 0.01f), best - 2e-4f, best + 2e-4f);
            }
        }

        [Fact]
        public void EndlessTerrain_RecyclesTheOldestPieceAhead() {
            Play p = new Play("Terrain").Do("frames 1");
            // Single throws unless exactly one terrain piece sits at z 0, and that piece is kept
            // for the check after 150 frames.
            SingleTerrainTag first = Object.FindObjectsOfType<SingleTerrainTag>().Single(t => t.transform.position.z == 0);
            p.Do("frames 150");
            SingleTerrainTag[] pieces = Object.FindObjectsOfType<SingleTerrainTag>();
            Assert.Equal(new float[] { 50, 100, 150 }, pieces.Select(t => t.transform.position.z).OrderBy(z => z));
            // The piece that started at z 0 is expected at z 150, which is the position ahead of
            // the other two.
            Assert.Equal(150, first.transform.position.z);
            Assert.InRange(Pos("Runner").z, 50f, 51f);
        }
    }
}
