/*
 * Advances rate each frame by speed times elapsed seconds, also in the editor through
 * ExecuteInEditMode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GamePanelCameraEffect : MonoBehaviour
{
	public float rate = 0;
	public float speed = 1;
    public Texture2D mask;
    float cutRate = 0;
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{

	}
	void Start ()
	{
	
	}
	void Update ()
	{
		rate+= speed*Time.deltaTime;

	}
}
