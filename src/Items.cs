/*
 * Data component for a pickup: its type, coin value and sound clip.
 */
using UnityEngine;

public class Items : MonoBehaviour {

    public enumItemType ItemType;
    public int CoinsGain;
    public AudioClip Clip;


}
