// Stand-in for the sprite/GUI library that the game's scripts use: sprites, texts and bars keep
// what they are told, and nothing is drawn. Written from its callers.
using UnityEngine;

public class Sprite : MonoBehaviour
{
    // The animation names, as the scene gives them.
    public string[] animations = new string[0];
    public int CurAnimIndex;
    public Color Color = Color.white;
    public Vector2 lowerLeftPixel;

    public void PlayAnim(string name)
    {
        int index = System.Array.IndexOf(animations, name);
        if (index >= 0) CurAnimIndex = index;
    }

    public void PlayAnim(int index) { CurAnimIndex = index; }

    public void SetLowerLeftPixel(Vector2 pixel) { lowerLeftPixel = pixel; }
}

public class SimpleSprite : MonoBehaviour
{
    public float width, height;

    public void SetSize(float width, float height)
    {
        this.width = width;
        this.height = height;
    }
}

public class SpriteText : MonoBehaviour
{
    public string Text = "";
    public Color Color = Color.white;
    public float characterSize = 1f;

    public void SetCharacterSize(float size) { characterSize = size; }
}

public class UIProgressBar : MonoBehaviour
{
    public float Value;
}
