// Stand-in for NGUI, the UI toolkit: widgets hold what they show, and the host prints it.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { Center, Left }
	public Pivot pivot;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UIAtlas : MonoBehaviour { }

public class UIPanel : MonoBehaviour { }

public class UIButton : MonoBehaviour { }

public class UIDraggableCamera : MonoBehaviour
{
	// A drag starts or ends here; no finger drags the host's camera.
	public void Press(bool isPressed) { }
}
