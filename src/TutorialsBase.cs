using UnityEngine;

/// <summary>
/// One tutorial step; stepping over it records the step as done and removes it.
/// </summary>
public class TutorialsBase : MonoBehaviour
{
    public PlayerTutorialsController playerTutorialsController;
    public int state;

    public void OnStepOver()
    {
        playerTutorialsController.OnStateOver(state);
        Destroy(gameObject);
    }
}
