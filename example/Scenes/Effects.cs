/*
 * Builds a scene of standalone components that can each be tried on their own: a camera, a monster
 * blast with three hidden quads, rotating props, a flickering light, a resizing background, a
 * crate spawner, a click target, a bending material, an animated dancer, a vortex sound and an ad
 * rotation. Each object is made through Kit or Build.Obj and is set up either by a lambda passed
 * at creation or by fields assigned just after.
 */
using UnityEngine;

namespace Example {
    /// <summary>The small effects and debug helpers outside the runner's track.</summary>
    public static class Effects {
        public static void Build() {
            Kit.Camera();
            // MonsterBlast shows monsters 0..2 in turn, explodes each and drops its debris.
            MonsterBlast blast = Kit.Obj<MonsterBlast>("Monsters", null, new Vector3(0, 3, 0));
            // Debris and Crate are prefabs, not scene objects; they serve as templates for
            // SpawnAtDestroyer and instantiateObjects.
            GameObject debris = Host.CreatePrefab("Debris");
            debris.AddComponent<MeshRenderer>();
            for (int i = 0; i < 3; i++) {
                // For i = 0, 1, 2 the monsters sit at x = -1, 0 and 1, each 0.8 square, and start
                // inactive.
                GameObject m = Kit.Quad("Monster" + i, blast.gameObject, new Vector3(i - 1, 0, 0), 0.8f, 0.8f);
                Kit.Add<KCBasicMeshExploder>(m);
                Kit.Add<SpawnAtDestroyer>(m).G = debris;
                m.SetActive(false);
                blast.monsters.Add(m);
            }
            Kit.Obj<RandomBoxRotation>("Box", null, new Vector3(-2, 1, 0));
            Kit.Obj<RotateCoin>("Coin", null, new Vector3(2, 1, 0), c => c.delay = 0.5f);
            Kit.Obj<Light>("Torch", null, new Vector3(0, 0, -2), l => l.intensity = 2).gameObject.AddComponent<flickering>();
            // A 3:4 tablet layout on the 480x800 phone: X and Z shrink to 0.8.
            Kit.Obj<resizeBackground>("Background", null, new Vector3(0, 0, 10), r => { r.calcWidth = 768; r.calcHeight = 1024; r.transform.localScale = new Vector3(6, 1, 10); });
            GameObject crate = Host.CreatePrefab("Crate");
            crate.AddComponent<MeshRenderer>();
            Kit.Obj<instantiateObjects>("Spawner", null, Vector3.zero, s => s.prefab = crate.transform);
            // moveAway lifts the balloon on any click that hits a collider (the target board).
            Kit.Obj<moveAway>("Balloon", null, new Vector3(-2, -2, 0));
            Kit.Quad("Target Board", null, new Vector3(0, -1, 5), 6, 2).AddComponent<BoxCollider>();
            Material bend = new Material(Shader.Find("Diffuse")) { name = "BendMaterial" };
            // _QOffset is set to the zero vector before RandomBending receives the material.
            bend.SetVector("_QOffset", new Vector4(0, 0, 0, 0));
            Kit.Obj<RandomBending>("Bending", null, Vector3.zero, b => b.BendMeterial = bend);
            // Written as global::Example.Build because inside Effects the name Build means this
            // class's own Build method.
            GameObject dancer = global::Example.Build.Obj("Dancer", null, new Vector3(0, -3, 0));
            Animation anim = dancer.AddComponent<Animation>();
            // Both clips are empty AnimationClips, each added under the same name it carries.
            foreach (string clip in new[] { "MANGA_RUN", "MANGA_JUMP" }) anim.AddClip(new AnimationClip { name = clip }, clip);
            Kit.Add<Test>(dancer);
            Kit.Obj<AudioSource>("Vortex", null, Vector3.zero).gameObject.AddComponent<VortexSound>().clip = Kit.Clip("Vortex");
            Kit.Obj<AdRotation>("AdRotation", null, Vector3.zero);
        }
    }
}
