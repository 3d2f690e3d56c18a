/*
 * Counts alpha down from 1 at speed per second, then destroys its GameObject.
 */
using UnityEngine;

public class GamePanelLoadingController : MonoBehaviour
{
	public float speed= 2;
	float alpha = 0;
	void Start ()
	{
		alpha = 1;
	}
	void Update ()
	{
		alpha-= speed*Time.deltaTime;
		if(alpha<=0)
		{
			Destroy(gameObject);
		}
	}
}
