/*
 * Holds a unit's stats as plain fields; the "old" values are NonSerialized, so Unity neither saves
 * nor shows them.
 */
using UnityEngine;

public class Attribute : MonoBehaviour
{
    public float hp;
    public float attack;
    public float defend;
    public float movespeed;

	[System.NonSerialized]
	public float oldAtkValue;
	[System.NonSerialized]
	public float oldAtkMin;
	[System.NonSerialized]
	public float oldAtkReduceByDef;
	[System.NonSerialized]
	public float oldMovespeed;
    public float atkValue;
    public float atkMin;
    public float atkReduceByDef;
    public float passiveReduce;
    public float coefficient3;
}
