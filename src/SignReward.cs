/*
 * Carries one slot's reward type and amount for the click handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignReward : MonoBehaviour {

    public KeyValuePair<SignRewardType,int> rewardKeyValue;

}
