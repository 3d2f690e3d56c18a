using UnityEngine;

/// <summary>
/// The mission's score view.
/// </summary>
public class ScoreViewController : MonoBehaviour
{
}
