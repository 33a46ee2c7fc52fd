// Stand-in for NGUI (the UI kit): plain components, not NGUI. A sprite by name.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName;
}
