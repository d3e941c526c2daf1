using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TriggerIdle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            other.GetComponent<Animator>().SetBool("Idle",true);
            // Stopping movement here leaves the player standing for the 2 s wait before the
            // Victory scene loads.
            other.GetComponent<Movement>().moving = false;
            StartCoroutine("Victory");
        }
    }

    IEnumerator Victory()
    {
        yield return new WaitForSeconds(2);
        FindObjectOfType<SceneLoader>().loadScene("Victory");
    }
}
