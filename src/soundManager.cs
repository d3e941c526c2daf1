/*
 * Holds the death sound that Damage looks up and plays.
 */
using UnityEngine;

public class soundManager : MonoBehaviour
{
    public AudioSource deathSound;
}
