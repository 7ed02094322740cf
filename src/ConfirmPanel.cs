using System;
using UnityEngine;

public class ConfirmPanel : UIBase
{
    [SerializeField] private UIPanel m_panel;
    [SerializeField] private UILabel m_labelSubject;
    [SerializeField] private UILabel m_labelMessage;
    [SerializeField] private UIButton m_btnNo;
    [SerializeField] private UIButton m_btnYes;
    [SerializeField] private UILabel m_labelNo;
    [SerializeField] private UILabel m_labelYes;

    Action<bool> m_callback;

    public override string Name { get { return gameObject.name; } }
    public override int Depth
    {
        get { return m_panel.depth; }
        set { m_panel.depth = value; }
    }

    void Awake()
    {
        m_btnNo.onClick.Add(new EventDelegate(delegate { Select(false); }));
        m_btnYes.onClick.Add(new EventDelegate(delegate { Select(true); }));
    }

    public void SetData(string subject, string message, Action<bool> callback, string noLabel, string yesLabel)
    {
        m_labelSubject.text = subject;
        m_labelMessage.text = message;
        m_labelNo.text = noLabel;
        m_labelYes.text = yesLabel;
        m_callback = callback;
    }

    void Select(bool select)
    {
        Action<bool> callback = m_callback;
        m_callback = null;
        SetActive(false);
        if (callback != null)
            callback(select);
    }
}
