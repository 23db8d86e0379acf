/*
 * Declares alpha and angle; Start and Update contain no code.
 */
using UnityEngine;

public class AI_WaterLight : MonoBehaviour {
    float alpha;
    float angle;
	void Start () {
        	
	}
	
	void Update () {
        
    }
}
