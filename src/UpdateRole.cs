/*
 * Plays an animator state by name through SetAnima.
 */
using UnityEngine;
using DG.Tweening;

public class UpdateRole : MonoBehaviour
{
    public Animator                                                                             myAnimator;

    public void SetAnima(string s)
    {
        myAnimator.Play(s);
    }

    
}
