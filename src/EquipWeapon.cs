/*
 * On enable, hides every weapon object and shows the entry at the current player's saved weaponI,
 * or the last entry of each array when that save's isHave is false. Weapon2 may be empty or hold
 * null slots, but gObjWeapon entries are used without a null check.
 */
using UnityEngine;

public class EquipWeapon : MonoBehaviour {

    public GameObject[] gObjWeapon;
    public Transform[] Weapon2;

    private void OnEnable()
    {
        foreach(var i in gObjWeapon)
        {
            i.SetActive(false);
        }
        for(int i=0;i<Weapon2.Length;i++)
        {
            if (Weapon2[i] != null)
                Weapon2[i].gameObject.SetActive(false);
        }

        byte weaponI=(byte)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI;

        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            gObjWeapon[weaponI].SetActive(true);
            if(Weapon2.Length >0 && Weapon2[weaponI]!=null)
                Weapon2[weaponI].gameObject.SetActive(true);
        }
        else
        {
            gObjWeapon[gObjWeapon.Length - 1].SetActive(true);
            if (Weapon2.Length > 0 && Weapon2[Weapon2.Length -1] != null)
                Weapon2[Weapon2.Length - 1].gameObject.SetActive(true);
        }
    }
}
