/*
 * Places illusions under the mouse. The current Highlight selection is previewed as a ghost copy
 * that follows the cursor; a left click creates a real copy with fadeout only if the click misses
 * the UI, fewer than MaxIllusions fadeout objects exist and the ghost overlaps nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static PhantasmalWanderer.Utilities;

public class Instantiator : MonoBehaviour
{
    public GraphicRaycaster graphicRaycaster;
    public AudioSource createSound;
    public int MaxIllusions = 4;

    private PhantasmalWanderer.Illusion currentType = PhantasmalWanderer.Illusion.Empty;
    private GameObject GhostObject;
    private Vector3 position;

    void Update()
    {
        position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        position.z = 2.0f;

        // A changed selection rebuilds the ghost from the new prefab.
        if (Highlight.HighlightCheck != currentType)
        {
            Destroy(GhostObject);
            currentType = Highlight.HighlightCheck;
            GameObject prefab = Utility.ConvertToPrefab(Highlight.HighlightCheck);
            // ConvertToPrefab returns null for selections with no prefab; then there is no preview.
            GhostObject = null == prefab ? null : Instantiate(prefab, position, Quaternion.identity);
            if(null != GhostObject && null != GhostObject.GetComponent<Collider2D>())
            { 
                // A trigger collider does not push bodies, yet still reports overlaps for the
                // placement test.
                GhostObject.GetComponent<Collider2D>().isTrigger = true;
            }
        }
        if (null != GhostObject)
        {
            GhostObject.transform.position = position;
        }
        if (Input.GetMouseButtonDown(0))
        {
            PointerEventData pointerEventData = new PointerEventData(null);
            pointerEventData.position = Input.mousePosition;
            List<RaycastResult> results = new List<RaycastResult>();
            graphicRaycaster.Raycast(pointerEventData, results);

            // An empty result means no UI graphic is under the cursor; with MaxIllusions 4 and
            // four fadeout objects, clicks do nothing until one is destroyed.
            if(results.Count == 0 && MaxIllusions > FindObjectsOfType<fadeout>().Length)
            {
                if (null != GhostObject && null != GhostObject.GetComponent<Collider2D>())
                { 
                    // Only the overlap count matters; zero means the spot is free.
                    if(GhostObject.GetComponent<Collider2D>().OverlapCollider(new ContactFilter2D(), new Collider2D[10]) == 0)
                    { 
                        GameObject illusion = Instantiate(Utility.ConvertToPrefab(Highlight.HighlightCheck), position, Quaternion.identity);
                        illusion.AddComponent<fadeout>();
                        illusion.layer = 0;
                        createSound.Play();
                    }
                }
            }
        }
    }
}
