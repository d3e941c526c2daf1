/*
 * While hungry, an overlapping Cake-tagged object is destroyed, the alligator's Damage is switched
 * off and Eat plays; Damage's death sequence calls resetAlligator to undo this.
 */
using UnityEngine;

public class AlligatorTaming : MonoBehaviour
{
    public bool hungry = true;

    // Update is called once per frame
    void Update()
    {
        // Holds at most 10 overlaps; unused slots stay null, hence the null check below.
        Collider2D[] others = new Collider2D[10];
        GetComponent<Collider2D>().OverlapCollider(new ContactFilter2D(), others);
        foreach(Collider2D other in others)
        {
            if (null != other && other.gameObject.CompareTag("Cake") && hungry)
            {
                GetComponent<Damage>().DamageEnabled = false;
                GetComponent<Animator>().SetTrigger("Eat");
                Destroy(other.gameObject);
                hungry = false;
            }
        }
    }

    public void resetAlligator()
    {
        hungry = true;
        GetComponent<Damage>().DamageEnabled = true;
        GetComponent<Animator>().ResetTrigger("Eat");
        GetComponent<Animator>().SetTrigger("Reset");
    }
}
