/*
 * Moves the object along world forward every frame and destroys it once game time passes the
 * absolute stayTime.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
    public float MoveSpeed;
    public float stayTime;
    void Update()
    {
        if (stayTime < Time.time)
        {
            Destroy(this.gameObject);
        }
        transform.position += Vector3.forward * Time.deltaTime * MoveSpeed;
    }

    void OnCollisionEnter(Collision collision)
    {
    }
}
