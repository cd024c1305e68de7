/*
 * A Dog with no additions of its own.
 */
using UnityEngine;

public class RedDog : Dog
{

}
