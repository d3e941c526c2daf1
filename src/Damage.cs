/*
 * Kills the player on contact: the first enabled hazard touched starts a coroutine that fades the
 * screen to black, clears placed illusions, resets alligators, moves the player to a respawn point
 * facing right, then fades back in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Damage : MonoBehaviour
{
    public bool DamageEnabled = true;

    /// <summary>
    /// Static, so it is shared by every hazard: while one death sequence runs, touching others
    /// starts no second one.
    /// </summary>
    static private bool dying = false;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && DamageEnabled && !dying)
        {
            dying = true;
            StartCoroutine(die(other));
        }
    }

    IEnumerator die(Collider2D other)
    {
        FindObjectOfType<soundManager>().deathSound.Play();
        Image blackScreen = GameObject.FindWithTag("BlackScreen").GetComponent<Image>();
        blackScreen.enabled = true;
        float alpha = 0;

        // Alpha rises by 0.05 every 0.05 seconds, so the fade takes about one second.
        while(alpha <= 1)
        {
            Color newColor = blackScreen.GetComponent<Image>().color;
            newColor.a = alpha;
            blackScreen.GetComponent<Image>().color = newColor;
            yield return new WaitForSeconds(.05f);
            alpha += 0.05f;
        }
        blackScreen.enabled = false;

        GameObject[] spawns = GameObject.FindGameObjectsWithTag("Respawn");

        // Chooses the rightmost respawn at or left of the player; e.g. spawns at x 0, 10, 20 and
        // the player at 15 give the one at 10.
        int spawnIndex = -1;
        for (int i = 0; i < spawns.Length; i++)
        {
            if (spawns[i].transform.position.x <= other.transform.position.x)
            {
                if (-1 == spawnIndex || spawns[i].transform.position.x > spawns[spawnIndex].transform.position.x)
                {
                    spawnIndex = i;
                }
            }
        }
        // No spawn lies at or left of the player, so the leftmost spawn is used instead.
        if (spawnIndex == -1)
        {
            spawnIndex = 0;
            for(int i = 0; i < spawns.Length; i++)
            {
                if (spawns[i].transform.position.x <= spawns[spawnIndex].transform.position.x)
                {
                    spawnIndex = i;
                }
            }
        }

        foreach(fadeout illusion in FindObjectsOfType<fadeout>())
        {
            Destroy(illusion.gameObject);
        }

        foreach (AlligatorTaming alligator in FindObjectsOfType<AlligatorTaming>())
        {
            alligator.resetAlligator();
        }

        other.transform.position = spawns[spawnIndex].transform.position;
        // Positive x scale and direction 1 make the player face and walk right again, matching how
        // Movement flips the sprite.
        other.transform.localScale = new Vector3(Mathf.Abs(other.transform.localScale.x), other.transform.localScale.y, other.transform.localScale.z);
        other.GetComponent<Movement>().directionModifier = 1;

        blackScreen.enabled = true;
        alpha = 1;

        while (alpha >= 0)
        {
            Color newColor = blackScreen.GetComponent<Image>().color;
            newColor.a = alpha;
            blackScreen.GetComponent<Image>().color = newColor;
            yield return new WaitForSeconds(.05f);
            alpha -= 0.05f;
        }
        blackScreen.enabled = false;
        dying = false;
    }
}
