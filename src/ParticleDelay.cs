using UnityEngine;


/// <summary>
/// ExecuteInEditMode makes Start and Update run in the editor as well as in play mode.
/// </summary>
[ExecuteInEditMode]
public class ParticleDelay : MonoBehaviour
{
    public float m_delayTime;

	// Use this for initialization
	void Start ()
    {
        m_preDelay = m_delayTime;
	}

    private float m_preDelay = -1;
	// Update is called once per frame
	void Update ()
    {

	}
}
