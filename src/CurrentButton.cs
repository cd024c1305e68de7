/*
 * Plain data holder for an id, x/y coordinates and a clicked flag.
 */
using UnityEngine;

public class CurrentButton
{
	public int id;
	public float x;
	public float y;
	public bool hadClick;
}
