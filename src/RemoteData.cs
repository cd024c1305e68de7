/*
 * Serialized remote enemy settings; isStartTeam is excluded and loads as false.
 */
using System;
using UnityEngine;

[Serializable]
public class RemoteData
{
	public float formationCD;
	[NonSerialized]
	public bool isStartTeam;

}
