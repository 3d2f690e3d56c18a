using UnityEngine;

public class GameScenKeyEvent : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame the key is held, so backLastLevel runs each such frame.
		if(Input.GetKey(KeyCode.Escape))
		{
			LevelController.GetInstance().backLastLevel();
		}
	}

}
