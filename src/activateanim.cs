using UnityEngine;

public class activateanim : MonoBehaviour
{
    public GameObject ToActivate;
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
        if (other.tag == "Player")
        {
            // Only switches the Animator on; whatever animation it starts is set up on ToActivate
            // itself, and nothing here turns it off again.
            ToActivate.GetComponent<Animator>().enabled = true;
        }
    }
}
