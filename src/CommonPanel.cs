using UnityEngine;

public class CommonPanel : UIBase
{
    [SerializeField] private UIPanel m_panel;
    [SerializeField] private UISprite m_black;
    [SerializeField] private UIWidget m_noneTouchArea;

    public override string Name { get { return gameObject.name; } }
    public override int Depth
    {
        get { return m_panel.depth; }
        set { m_panel.depth = value; }
    }

    public UISprite Black { get { return m_black; } }
    public UIWidget NoneTouchArea { get { return m_noneTouchArea; } }

    public void SetActiveNoneTouchArea(bool active)
    {
        m_noneTouchArea.gameObject.SetActive(active);
    }
}
