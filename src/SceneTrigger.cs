/*
 * When the player enters this trigger, fades out and loads the scene named NextLevel.
 */
using UnityEngine;

public class SceneTrigger : MonoBehaviour
{
    public string NextLevel;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            FindObjectOfType<SceneLoader>().loadScene(NextLevel);
        }
    }
}
