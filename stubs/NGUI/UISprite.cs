// Stand-in for NGUI's UISprite: a widget showing an atlas sprite (nothing is drawn here).
public class UISprite : UIWidget
{
}
