using UnityEngine;

public class ZRotation : MonoBehaviour
{

    CharacterController Char;

    // Use this for initialization
    void Start()
    {
        Char = CharacterController.instance;
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the character's whole rotation, and does nothing while no character exists.
        if (Char)
        {
            transform.rotation = Char.transform.rotation;
        }
    }
}
