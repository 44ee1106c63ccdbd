// Stand-in for PackedSprite of a third-party sprite package: no sprite is drawn; SetColor keeps the colour
// it was given for the host to read.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
    public Color color;

    public void SetColor(Color c)
    {
        color = c;
    }
}
