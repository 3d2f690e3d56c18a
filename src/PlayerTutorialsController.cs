/*
 * Shows tutorial steps by loading numbered prefabs from Resources after a delay, placing them
 * under a given parent and handing them this controller. In normal mode the saved tutorial state
 * picks the step, and finishing a step saves the next number. Endless mode uses its own prefab
 * set, shows step 1 only to players new to scope mode, and never saves progress.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerTutorialsController : MonoBehaviour
{
    public Transform parent;
    public int debugIndex;
    public bool isEndlessSniper;

    public void enableEventMask()
    {
    }

    public void loadTutorialsState(int state, float delay)
    {
        base.StartCoroutine(this.loadTutorialsStateDelay(state, delay));
    }

    /// <summary>
    /// Builds "Tutorials/Tutorials_" plus the state number, or the Endless variant of that name, so
    /// state 3 loads "Tutorials/Tutorials_3".
    /// </summary>
    private IEnumerator loadTutorialsStateDelay(int state, float delay)
    {
        yield return new WaitForSeconds(delay);
        string name = "Tutorials/Tutorials_" + state;
        if (this.isEndlessSniper)
        {
            name = "Tutorials/Tutorials_Endless_" + state;
        }
        GameObject tutorialsPrefab = UnityEngine.Object.Instantiate(Resources.Load(name)) as GameObject;
        // Reset to unit scale at the parent's origin after reparenting, so the prefab lines up
        // with the parent.
        tutorialsPrefab.transform.parent = this.parent;
        tutorialsPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
        tutorialsPrefab.transform.localPosition = new Vector3(0f, 0f, 0f);
        tutorialsPrefab.GetComponent<TutorialsBase>().playerTutorialsController = this;
        // Also moves the parent's own parent back to its local origin.
        this.parent.transform.parent.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Only normal mode stores progress: finishing state 5 saves 6 as the next state.
    /// </summary>
    public void OnStateOver(int state)
    {
        if (!this.isEndlessSniper)
        {
            GameZomSetting.GetInstance().playerConfiguration.tutorialsState = state + 1;
            GameZomSetting.GetInstance().save();
            Debug.Log("OnStateOver:" + state);
        }
    }

    private void Start()
    {
        // Runs when the saved state is in 1..48 outside endless mode, when a debug index is set, or
        // when endless mode has an unseen scope tutorial. The debug index takes priority.
        if (((GameZomSetting.GetInstance().playerConfiguration.tutorialsState > 0) && (GameZomSetting.GetInstance().playerConfiguration.tutorialsState <= 48) && !this.isEndlessSniper) || ((this.debugIndex > 0) || (this.isEndlessSniper && !GameZomSetting.GetInstance().playerConfiguration.isNotNewToScopeMode)))
        {
            if (this.debugIndex > 0)
            {
                this.loadTutorialsState(this.debugIndex, 0f);
            }
            else if (this.isEndlessSniper)
            {
                if (!GameZomSetting.GetInstance().playerConfiguration.isNotNewToScopeMode)
                {
                    this.loadTutorialsState(1, 0f);
                }
            }
            else
            {
                this.loadTutorialsState(GameZomSetting.GetInstance().playerConfiguration.tutorialsState, 0f);
            }
        }
        else
        {
            // With no tutorial to show, this object is switched off.
            base.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
    }
}
