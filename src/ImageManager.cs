/*
 * One sprite array is exposed through the static Instance and kept alive across scene loads.
 */
using UnityEngine;

public class ImageManager : MonoBehaviour {

    public static ImageManager Instance = null;

    public Sprite[] spItem;

	void Awake () {
        DontDestroyOnLoad(gameObject);

        Instance = this;
	}
}
