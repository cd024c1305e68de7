/*
 * Builds a list of Enemy.StateType values, one for each StateMachineBehaviour on the child
 * Animator, by matching behaviour class names against the enum names. GetStateTypes is the entry
 * point: it reads the animator and the enum names and values into fields, then runs GetStateNames
 * and GetTypes in that order, because each step reads fields set by the step before.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GetAnimatorInfo : MonoBehaviour
{
    private Animator animator;
    private string[] stateTypeNames;
    private Array stateTypeValues;

    private string[] stateNames;
    private List<Enemy.StateType> stateTypes;

    public List<Enemy.StateType> GetStateTypes()
    {
        animator = GetComponentInChildren<Animator>();

        stateTypeNames = Enum.GetNames(typeof(Enemy.StateType));
        stateTypeValues = Enum.GetValues(typeof(Enemy.StateType));

        GetStateNames();
        GetTypes();

        return stateTypes;
    }

    private void GetStateNames()
    {
        StateMachineBehaviour[] stateMachineBehaviours = animator.GetBehaviours<StateMachineBehaviour>();
        stateNames = new string[stateMachineBehaviours.Length];
        for (int i = 0; i < stateNames.Length; i++)
        {
            // ToString gives the full type name including any namespace, so a behaviour inside a
            // namespace would not begin with an enum name.
            stateNames[i] = stateMachineBehaviours[i].GetType().ToString();
        }
    }

    private void GetTypes()
    {
        stateTypes = new List<Enemy.StateType>();
        Enemy.StateType stateType = Enemy.StateType.None;
        for (int i = 0; i < stateNames.Length; i++)
        {
            // A name with no match maps to the value at index 0. Duplicates are logged but still
            // added, so the list keeps one entry per behaviour, in the animator's order.
            stateType = (Enemy.StateType)stateTypeValues.GetValue(GetTypeIndex(stateNames[i]));

            if (stateTypes.Contains(stateType))
            {
                Debug.Log(stateNames[i] + "重复");
            }
            stateTypes.Add(stateType);
        }
    }
    /// <summary>
    /// Collects every enum name that the class name starts with and returns the longest one. For
    /// example, with names Attack and AttackFar, a class AttackFarState returns AttackFar's index.
    /// When two matches have equal length, the earlier one wins. If nothing matches, an error is
    /// logged and 0 is returned.
    /// </summary>
    private int GetTypeIndex(string typeName)
    {
        List<int> havs = new List<int>();
        for (int i = 0; i < stateTypeNames.Length; i++)
        {
            if (typeName.IndexOf(stateTypeNames[i])==0)
            {
                havs.Add(i);
            }
        }

        if (havs.Count <= 0)
        {
            Debug.LogError("没找到" + typeName);
            return 0;
        }
        else if (havs.Count > 1)
        {
            int max = havs[0];
            for (int i = 1; i < havs.Count; i++)
            {
                if (stateTypeNames[havs[i]].Length > stateTypeNames[max].Length)
                {
                    max = havs[i];
                }
            }
            return max;
        }
        else
        {
            return havs[0];
        }
    }
}
