using UnityEngine;
using UnityEngine.UI;

public class Highlight : MonoBehaviour
{
    public PhantasmalWanderer.Illusion associatedObject;
    public Sprite HighlightedSprite;
    public Sprite NoHighlight;
    public KeyCode hotkey;

    /// <summary>
    /// Static, so it is shared by all buttons and read by Instantiator as the selected type to
    /// place.
    /// </summary>
    public static PhantasmalWanderer.Illusion HighlightCheck = PhantasmalWanderer.Illusion.Empty;

    // Start is called before the first frame update
    void Start()
    {
        if (HighlightCheck == associatedObject)
        {
            GetComponent<Image>().sprite = HighlightedSprite;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(hotkey))
        {
            ChangeLight();
        }
    }

    public void ChangeLight()
    {
        // Null if no button matches the current selection, such as Empty at start: then there is
        // nothing to unhighlight.
        Highlight currentSelection = FindCurrentAction();
        // Uses this button's unhighlighted sprite for the old button, so all buttons should share
        // the same unhighlighted sprite.
        if (null != currentSelection)
        {
            currentSelection.GetComponent<Image>().sprite = NoHighlight;
        }
        GetComponent<Image>().sprite = HighlightedSprite;
        HighlightCheck = associatedObject;
    }

    private Highlight FindCurrentAction()
    {
        foreach (Highlight other in GameObject.FindObjectsOfType<Highlight>())
        {
            if (HighlightCheck == other.associatedObject)
            {
                return other;
            }
        }
        return null;
    }
}
