/*
 * Singleton that hands out UI panels by type. It first searches the panels already listed; failing
 * that, it instantiates the first matching prefab under parentHolder, renames it, and adds it to
 * the list so later calls reuse the same instance. It also keeps a stack of deferred actions,
 * running one per DequeueMessage call on the following frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI Panel 리소스, 투명 벽 리소스, UI 캔버스에 대한 관리를 하는 Manager 입니다.
/// </summary>
public class PanelManager : MonoSingleton<PanelManager>
{
    [SerializeField]
    [Header("[하이라키에서 Panel의 부모가 될 디폴트 오브젝트를 등록해주세요]")]
    private Transform parentHolder;

    [SerializeField]
    [Header("[모든 UI 패널 프리팹을 등록해주세요]")]
    private List<UIBase> panelPrefabs = new List<UIBase>();

    [SerializeField]
    [Header("[현재 하이라키에 생성되어있는 모든 패널을 등록해주세요]")]
    private List<UIBase> usePanelList = new List<UIBase>();

    /// <summary>
    /// A Stack, so the most recently queued action is the first one run. For example, queue A then
    /// B, and the first dequeue runs B.
    /// </summary>
    Stack<Action> m_messageStack = new Stack<Action>();

    public void EnqueueMessage(Action action)
    {
        m_messageStack.Push(action);
    }

    /// <summary>
    /// Does nothing on an empty stack; otherwise it pops one action and runs it through a
    /// coroutine.
    /// </summary>
    public void DequeueMessage()
    {
        if (m_messageStack.Count < 1)
            return;

        StartCoroutine(CoDequeuMessage(m_messageStack.Pop()));
    }

    /// <summary>
    /// Yielding null delays the action to the next frame, so it never runs inside the caller's own
    /// call.
    /// </summary>
    IEnumerator CoDequeuMessage(Action msg)
    {
        yield return null;
        msg();
    }

    /// <summary>
    /// Matching uses "is T", so an instance of a subclass of T also matches, and the first match in
    /// list order wins. A newly created panel keeps the prefab's active state. Null is returned
    /// when neither list has a match.
    /// </summary>
    public T GetPanel<T>() where T : UIBase
    {
        if (usePanelList == null)
            return null;

        for (int i = 0; i < usePanelList.Count; i++)
            if (usePanelList[i] is T)
                return usePanelList[i] as T;

        for (int i = 0; i < panelPrefabs.Count; i++)
        {
            if (panelPrefabs[i] is T)
            {
                UIBase obj;
                if (parentHolder)
                    obj = Instantiate(panelPrefabs[i], parentHolder);
                else
                    obj = Instantiate(panelPrefabs[i]);

                // Instantiate appends "(Clone)" to the object's name; this resets the name to the
                // prefab's Name.
                obj.name = panelPrefabs[i].Name;
                usePanelList.Add(obj);
                return obj as T;
            }
        }

        return null;
    }

    /// <summary>
    /// Same lookup and creation as GetPanel&lt;T&gt;(), except the returned panel is also activated
    /// or deactivated to match active, whether it already existed or was just created.
    /// </summary>
    public T GetPanel<T>(bool active) where T : UIBase
    {
        if (usePanelList == null)
            return null;

        for (int i = 0; i < usePanelList.Count; i++)
        {
            if (usePanelList[i] is T)
            {
                if (active)
                    usePanelList[i].SetActive(true);
                else
                    usePanelList[i].SetActive(false);

                return usePanelList[i] as T;
            }
        }

        for (int i = 0; i < panelPrefabs.Count; i++)
        {
            if (panelPrefabs[i] is T)
            {
                UIBase obj;
                if (parentHolder)
                    obj = Instantiate(panelPrefabs[i], parentHolder);
                else
                    obj = Instantiate(panelPrefabs[i]);

                obj.name = panelPrefabs[i].Name;

                if (active)
                    obj.SetActive(true);
                else
                    obj.SetActive(false);

                usePanelList.Add(obj);
                return obj as T;
            }
        }
        
        return null;
    }

    /// <summary>
    /// Registers a panel made elsewhere so GetPanel can find it; a panel already listed is not
    /// added twice.
    /// </summary>
    public void SetPanel(UIBase panel)
    {
        if (usePanelList == null)
            return;

        if (usePanelList.Contains(panel))
            return;

        usePanelList.Add(panel);
    }

    /// <summary>
    /// List.Remove drops only the first occurrence and does nothing when the panel is not listed.
    /// </summary>
    public void RemovePanel(UIBase panel)
    {
        if (usePanelList == null)
            return;

        usePanelList.Remove(panel);
    }
}
