// Stand-in for 2D Toolkit: a sprite that has only its colour (no art), a button and a UI item.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color { get; set; } = new Color(1, 1, 1, 1);
}

public class tk2dButton : MonoBehaviour { }

public class tk2dUIItem : MonoBehaviour { }
