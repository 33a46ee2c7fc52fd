/// <summary>
/// The scenes GoScene goes to; menu leads to the slot machine.
/// </summary>
public enum SceneList
{
    intro,
    menu,
    bonus_01,
}
