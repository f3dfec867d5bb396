// Stand-in for NGUI's widgets: they hold what the game sets, and the host prints it.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UIProgressBar : MonoBehaviour {
	public float value;
	public UIWidget foregroundWidget;
}

// Clicked (sent OnClick), it sends functionName to the target, as NGUI's button does.
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick () {
		if (target != null)
			target.SendMessage(functionName);
	}
}
