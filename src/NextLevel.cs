/*
 * Counts player entries into this trigger and drives the transition animator: each entry raises
 * the stage by one, passes it as TransitionStage and enables the camera's Animator.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour
{

    public Animator transitioner;
    public Camera camera;

    /// <summary>
    /// Static: every trigger adds to one shared count.
    /// </summary>
    static private int transitionstage = 0;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public int getTransitionStage()
    {
        return transitionstage;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            transition();
        }
    }

    private void transition ()
    {
        Debug.Log("Transition stage: " + transitionstage);
        transitionstage += 1;
        camera.GetComponent<Animator>().enabled = true;
        transitioner.SetInteger("TransitionStage", transitionstage);
    }
}
