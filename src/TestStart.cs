using UnityEngine;
using UnityEngine.SceneManagement;

public class TestStart : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    /// <summary>
    /// Button hook. The scene named Test must be in the build settings.
    /// </summary>
    public void Test()
    {
        SceneManager.LoadScene("Test");
    }


}
