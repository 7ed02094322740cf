// Stand-in for NGUI's UIWidget: a drawn element of a panel (nothing is drawn here).
public class UIWidget : UIRect
{
}
