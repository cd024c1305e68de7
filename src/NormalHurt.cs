using UnityEngine;

/// <summary>
/// Empty hurt-zone component with no behavior.
/// </summary>
public class NormalHurt : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
