/// <summary>
/// The player's shooting; popups switch it off while they are open.
/// </summary>
public class BSKPlayerCtrl : MonoSingleton<BSKPlayerCtrl>
{
    public bool isCanPlay = true;
}
