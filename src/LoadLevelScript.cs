using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits in the LoadLevel scene and loads the level that Door_Script stored in levelName.
/// </summary>
public class LoadLevelScript : MonoBehaviour
{
    public static string levelName;

    // Use this for initialization
    void Start()
    {
        SceneManager.LoadScene(levelName);
    }
}
