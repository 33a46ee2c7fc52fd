using UnityEngine;

/// <summary>
/// Tints the effect sprites of a symbol, such as its win glow.
/// </summary>
public class SymbolFXCtrl : MonoBehaviour
{
    public void SetColor(Color color)
    {
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>(true))
            sprite.color = color;
    }
}
