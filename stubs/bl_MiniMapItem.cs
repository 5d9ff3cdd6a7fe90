// Stand-in for the minimap plug-in's icon component: keeps the three fields the game sets.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public float Size;
    public bool OffScreen;
    public float OffScreenSize;

    public override string ToString()
    {
        return "Size " + Size + ", OffScreen " + OffScreen + ", OffScreenSize " + OffScreenSize;
    }
}
