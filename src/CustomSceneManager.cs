/*
 * Loads scenes asynchronously by build index and reports progress and completion through optional
 * callbacks. Each StartScene overload stores the target scene and both callbacks, filling in empty
 * delegates for any not given, then starts the LoadScene coroutine. That coroutine feeds the
 * progress callback every frame and fires the start callback once after the load finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class CustomSceneManager : MonoSingleton<CustomSceneManager>
{
    IEnumerator m_coLoadScene = null;

    E_Scene     m_gameScene;

    public E_Scene GameScene { get { return m_gameScene; } }

    System.Action<AsyncOperation> UpdateLoadingSceneEvent;
    System.Action OnStartSceneEvent;

    /// <summary>
    /// Reads true from StartScene until the load completes, because LoadScene clears the progress
    /// delegate only then.
    /// </summary>
    public bool IsSceneLoading { get { return null != UpdateLoadingSceneEvent; } }

    AsyncOperation m_asyncScene;
    public AsyncOperation AsyncScene { get { return m_asyncScene; } }

    public void StartScene(E_Scene scene)
    {
        m_gameScene = scene;

        // The empty delegate keeps IsSceneLoading true and keeps the wait loop in LoadScene
        // running until the load finishes.
        UpdateLoadingSceneEvent = delegate (AsyncOperation a) { };
        OnStartSceneEvent = delegate () { };
        StartCoroutine("LoadScene");
    }

    public void StartScene(E_Scene scene, System.Action<AsyncOperation> evLoad)
    {
        m_gameScene = scene;

        // A null evLoad skips the wait loop, so the start callback fires in the same frame the
        // load begins, before the scene is ready.
        UpdateLoadingSceneEvent = evLoad;
        OnStartSceneEvent = delegate () { };

        StartCoroutine("LoadScene");
    }

    public void StartScene(E_Scene scene, System.Action evStart)
    {
        m_gameScene = scene;

        UpdateLoadingSceneEvent = delegate (AsyncOperation a) { };
        OnStartSceneEvent = evStart;

        StartCoroutine("LoadScene");
    }

    public void StartScene(E_Scene scene,
                           System.Action<AsyncOperation> evLoad,
                           System.Action evStart)
    {
        m_gameScene = scene;

        UpdateLoadingSceneEvent = evLoad;
        OnStartSceneEvent = evStart;

        StartCoroutine("LoadScene");
    }

    /// <summary>
    /// The E_Scene value is cast straight to a build index, so Logo, Intro and InGame must be
    /// scenes 0, 1 and 2.
    /// </summary>
    IEnumerator LoadScene()
    {
        // 씬 로딩
        m_asyncScene = SceneManager.LoadSceneAsync((int)m_gameScene);
        
        while (null != UpdateLoadingSceneEvent)
        {
            if (!m_asyncScene.isDone)
            {
                // 로딩 UI 갱신.
                UpdateLoadingSceneEvent(m_asyncScene);
            }
            else
            {
                //비동기씬 전환이 끝났을 경우
                UpdateLoadingSceneEvent = null;
                // After this, AsyncScene reads null until the next load starts.
                m_asyncScene = null;
                break;
            }
            yield return null;
        }        
        
        if (null != OnStartSceneEvent)
        {
            OnStartSceneEvent();
            OnStartSceneEvent = null;
        }
        
    }    
}
