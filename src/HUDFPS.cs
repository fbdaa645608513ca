using UnityEngine;

/// <summary>
/// Frames per second, measured over updateInterval seconds of real time and shown as a GUI label.
/// </summary>
public class HUDFPS : MonoBehaviour {
	
	public float updateInterval = 0.5f;
	
	float elapsed;
	int frames;
	string text = string.Empty;
	
	public static void CreateCounter() {
		
		new GameObject("HUDFPS").AddComponent<HUDFPS>();
	}
	
	void Update() {
		
		elapsed += Time.unscaledDeltaTime;
		frames++;
		
		if (elapsed >= updateInterval) {
			
			text = (frames / elapsed).ToString("f2") + " FPS";
			elapsed = 0;
			frames = 0;
		}
	}
	
	void OnGUI() {
		
		GUI.Label(new Rect(0f, 0f, 100f, 20f), text);
	}
}
