/*
 * Shows one chapter's earned stars and, on click, selects that chapter and saves it if progress
 * allows.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterItem : MonoBehaviour {

	public Button btn;

	public Transform[] starsTF;
	public SpriteNumber chapterNum;

	void Start () {
	
	}
	

	void Update () {
	
	}

	public void setChapterI(int chapterI) {

		// The chapter index is captured in the delegate, and each call adds one more listener.
		btn.onClick.AddListener (delegate {
			BtnChapterInto (chapterI);
		});
	}
	public void showChapter(int chapterI, int lockType) {
		hideStars ();

		// Stars are shown in the order middle, left, right: one star lights starsTF[1], two add
		// [0], three add [2].
		if (DataManager.Instance.chapterStars[chapterI] >= 1) {
			starsTF [1].gameObject.SetActive (true);
		}
		if (DataManager.Instance.chapterStars [chapterI] >= 2) {
			starsTF [0].gameObject.SetActive (true);
		}
		if (DataManager.Instance.chapterStars[chapterI] >= 3) {
			starsTF [2].gameObject.SetActive (true);
		}
	}

	void hideStars() {
		for (int i = 0; i < starsTF.Length; i++) {
			starsTF [i].gameObject.SetActive (false);
		}
	}

	void BtnChapterInto(int index) {
		// A chapter opens only up to one past the last passed chapter; with savePassChapterI = 4,
		// chapters up to 5 can be picked.
		if(DataManager.Instance.savePassChapterI + 1 >= index) {
			DataManager.Instance.selectChapterI = index;
			DataManager.Instance.SetSaveData ();
		}
	}
}
