/*
 * Weapon pickup: on collision with a Player-tagged collider it asks WeaponSystem to switch to its
 * weapon type, plays its clip when sounds are on, and stops its particle systems.
 */
using UnityEngine;

public class WeaponCollider : MonoBehaviour
{

    public enumWeaponType weponType;
    public AudioClip clip;
    bool isWpChange;

    void OnCollisionEnter(Collision collision)
    {
        // Guards against repeat switches from collisions that arrive before ChangeWeapon destroys
        // this object.
        if (isWpChange)
        {
            return;
        }
        if (collision.collider.tag == "Player")
        {
            isWpChange = true;
            WeaponSystem.instance.ChangeWeapon(weponType, gameObject);
            if (clip && PlayerPrefs.GetInt("SoundsActive", 1) == 1)
            {
                CharacterController.instance.GetComponent<AudioSource>().PlayOneShot(clip);
            }
            var Arr = gameObject.GetComponentsInChildren<ParticleSystem>();
            if (gameObject.GetComponent<ParticleSystem>())
            {
                gameObject.GetComponent<ParticleSystem>().Stop();
            }
            foreach (ParticleSystem obj in Arr)
            {
                obj.Stop();
            }
        }
    }
}
