/*
 * Sets IsRechiveGoal on LevelManger the first time a collider tagged Player enters the trigger;
 * later entries are ignored.
 */
using UnityEngine;

public class RoadEndGoal : MonoBehaviour
{
    private bool isOnTriggle=false;
    void OnTriggerEnter(Collider other)
    {
        if(!isOnTriggle)
        {
            if(other.CompareTag("Player"))
            {
                isOnTriggle = true;
                LevelManger.Instance.IsRechiveGoal = true;
            }
        }
    
    }
}
