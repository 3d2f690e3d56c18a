/*
 * Stores Time.time at start, beside inspector-visible progress and rate fields.
 */
using UnityEngine;

public class GamePanelUILoading : MonoBehaviour
{
	public GameObject[] gs;
	public float process;
	public float lastCheckRate;
	public float rate;
	private float startTime;
	void Start ()
	{
		startTime = Time.time;
	}
	void Update ()
	{
	}
}
