/*
 * Video watch positions, all negative, from -1 down to -201.
 */
using UnityEngine;
public enum VedioWatchPos
{
	ReviveVideo=-101,
	ShopVideo=-1,
	SelectAotemanVideo=-2,
	GoldTanChuanVideo=-3,
	DiamondTanChuanVideo=-4,
	SuccessVideo=-201
}
