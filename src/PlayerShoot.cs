/*
 * Base shooter component: when show is set, Awake loads DataManager data if needed and calls init;
 * subclasses override init, reset and Callback.
 */
using UnityEngine;
using GameEnum;

public class PlayerShoot : MonoBehaviour {
	public PlayerAttribute			attr;
	public int						wingmanIndex;
	protected Transform				myTransform;
	protected Vector3 				position;
	public bool						show;
	protected bool					ready;
	
	public bool						criticalMaxLevel;
	protected float					criticalScale;
	protected Vector3				criticalVec3Scale;
	protected float					criticalRate;
	protected float					criticalSpeed;
	
	private void Awake() {
		myTransform = transform;
		if (show) {
			if (!DataManager.Is_Loaded) {
				DataManager.initData();
			}
			init();
		}
	}
	
	public virtual void init() {
		// Keeps a criticalScale already set; rate and speed are always reset.
		if (criticalScale == 0) {
			criticalScale = 1.2f;
		}
		criticalRate = 0.66f;
		criticalSpeed = 2f;
		ready = true;
	}
	
	public virtual void reset() {
		
	}
	
	public virtual void Callback() {
		
	}
}
