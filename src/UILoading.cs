/*
 * Shows scene-load progress: Init waits two seconds and then starts loading the GamePlay scene
 * asynchronously. From then on, Update copies the load progress into the image fill; before that
 * it leaves the fill untouched.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UILoading : MonoBehaviour
{
    [SerializeField]
    private Image img_Loading;
    private AsyncOperation sceneLoad;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (sceneLoad != null)
        {

            img_Loading.fillAmount = sceneLoad.progress;
        }
    }
    public void Init()
    {
        Invoke("LoadScene", 2f);
    }
    private void LoadScene()
    {
        sceneLoad = SceneManager.LoadSceneAsync("GamePlay");
    }
}
