/// <summary>
/// An AdCom subclass that adds only an empty public constructor.
/// </summary>
public class AdYeahmobiClient : AdCom
{
    public AdYeahmobiClient() { }
}
