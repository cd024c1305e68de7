/*
 * Drop kinds: PetSuipian is 0 and ZuanShi is 1.
 */
using UnityEngine;
public enum dropType
{
	PetSuipian,
	ZuanShi
}
