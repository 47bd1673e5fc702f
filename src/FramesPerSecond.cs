/*
 * Measures frames per second over windows of real time and shows the latest value as a label.
 */
using UnityEngine;

public class FramesPerSecond : MonoBehaviour {

public float updateInterval = 0.5f;

private double lastInterval;
private int frames = 0;
private float fps;

void Start () {
	lastInterval = Time.realtimeSinceStartup;
	frames = 0;
	}

void OnGUI () {
	GUILayout.Label("" + fps.ToString("f2"));
	}

void Update () {
	++frames;
	double timeNow = Time.realtimeSinceStartup;
	if(timeNow > lastInterval + updateInterval) {
		// Example: 31 frames over 0.52 seconds gives about 59.6.
		fps = (float)(frames / (timeNow - lastInterval));
		frames = 0;
		lastInterval = timeNow;
		}
	}
}
