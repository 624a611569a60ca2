/*
 * Serializable per-weapon settings read by WeaponSystem: objects to toggle on switch and on fire,
 * bullet prefab, speed, lifetime and count, effects, sound and fire delay.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class clsWeaponSystem
{
    public enumWeaponType WeponType = new enumWeaponType();
    public List<GameObject> ActivateObjects = new List<GameObject>();
    public List<GameObject> DeactiveObject = new List<GameObject>();
    public GameObject bullets;
    public float WeponStayTime = 4.0f;
    /// <summary>
    /// Ammo loaded into WeaponSystem.bullets on each switch; only Gun and FlameThrow spend it.
    /// </summary>
    public int bulletCount;
    public float bulletSpeed = 3.0f;
    /// <summary>
    /// Seconds a bullet lives; added to Time.time to give the bullet's stayTime.
    /// </summary>
    public float bulletTime = 2.0f;
    public float nextAttactTime = .05f;
    public string WeaponCollectAnimationName = string.Empty;
    public string RunAnimationName = string.Empty;
    public string shootAnimationName = string.Empty;
    public string jumpAnimationName = string.Empty;
    public GameObject FireEffect;
    public GameObject WeponCollectEffect;
    public Transform bulltSpawnPoint;
    public List<GameObject> EnableObjects = new List<GameObject>();
    public List<GameObject> DisableObjects = new List<GameObject>();
    public AudioClip FireSound;
    public int State;
   public  List<GameObject> WeaponFireActivate = new List<GameObject>();
};
