/*
 * Escape toggles a pause. Pausing shows the menu, stops walking, sets the player idle, freezes its
 * body, disables illusion placement and halts every fadeout; resume undoes each step.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{
    public bool Paused;
    public GameObject PauseMenu;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!Paused)
            {
                pause();
            }
            else
            {
                resume();
            }
        }
    }

    private void pause()
    {
        Paused = true;
        PauseMenu.SetActive(true);
        // Only the first Movement found is stopped.
        FindObjectOfType<Movement>().moving = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("Idle",true);
        // Freezing both position axes holds the player in place, including against gravity.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
        FindObjectOfType<Instantiator>().enabled = false;
        foreach(fadeout fadeout in FindObjectsOfType<fadeout>()){
            // With active false, fadeout's Fade coroutine waits instead of lowering alpha.
            fadeout.active = false;
        }
    }

    public void resume ()
    {
        Paused = false;
        PauseMenu.SetActive(false);
        FindObjectOfType<Movement>().moving = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>().SetBool("Idle", false);
        // Only rotation stays frozen, letting the body move again.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        FindObjectOfType<Instantiator>().enabled = true;
        foreach (fadeout fadeout in FindObjectsOfType<fadeout>())
        {
            fadeout.active = true;
        }
    }
}
