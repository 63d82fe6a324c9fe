/*
 * Waits the configured number of seconds after Start, then loads the scene named by sceneName;
 * both values come from the inspector and are passed to the coroutine as arguments.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class SceneLoad : MonoBehaviour
{
    public int time;
    public string sceneName;
    public SceneLoad()
    {
    }
    public virtual void Start()
    {
        this.StartCoroutine(this.LoadScene(this.sceneName, this.time));
    }
    public virtual IEnumerator LoadScene(string sceneName, int time)
    {
        yield return new WaitForSeconds(time);
        Application.LoadLevel(sceneName);
    }
    public virtual void Main()
    {
    }
}
