/*
 * Fades an object's sprite out and destroys it: two seconds after Awake, alpha falls by 0.005 each
 * frame from its current value, pausing while active is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fadeout : MonoBehaviour
{
    public bool active = true;
    private float alpha = 255;

    private Color color;

    // Start is called before the first frame update
    void Start()
    {
        color = GetComponent<SpriteRenderer>().color;
        
    }

    private void Awake()
    {
        StartCoroutine("Wait");
    }

    IEnumerator Wait ()
    {
         // Waiting here first leaves a new illusion unchanged for two seconds.
         yield return new WaitForSeconds(2);
         StartCoroutine("Fade");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Fade()
    {
        float alpha = GetComponent<SpriteRenderer>().color.a;
        while (alpha >= 0)
        {
            while (!active)
            {
                yield return new WaitForSeconds(0.5f);
            }
            Color newColor = GetComponent<SpriteRenderer>().color;
            newColor.a = alpha;
            GetComponent<SpriteRenderer>().color = newColor;
            yield return null;
            // From alpha 1 this takes about 200 frames before the object is destroyed.
            alpha -= 0.005f;
        }
        Destroy(gameObject);
    }
}
