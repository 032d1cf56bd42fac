using UnityEngine;

/// <summary>
/// Whether the cursor shows. Scripts set visible through Instance, and it is applied to the cursor
/// every frame.
/// </summary>
public class CursorManager : MonoBehaviour
{
    public static CursorManager Instance;

    public bool visible;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        Cursor.visible = visible;
    }
}
