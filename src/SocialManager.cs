/// <summary>
/// Scene singleton that owns one SocialService, created with the component.
/// </summary>
public class SocialManager : MonoSingleton<SocialManager>
{
    public SocialService m_social = new SocialService();
}
