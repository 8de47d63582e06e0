/*
 * Serializable record pairing a time, a monster object and a boss show type.
 */
using UnityEngine;

[System.Serializable]
public class TriggerMonster {
	public float time;
	public GameObject monster;
	public BossShowType bossShowType;
}
