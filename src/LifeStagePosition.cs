/*
 * Returns the local position set for life stage 1, 2 or 3; any other stage number falls back to
 * stage 3's position.
 */
using UnityEngine;

public class LifeStagePosition : MonoBehaviour {

    public Vector3 mPos_stage1;
    public Vector3 mPos_stage2;
    public Vector3 mPos_stage3;

    public Vector3 GetLocalPosition(int _lifeStage){
        if (_lifeStage == 1) {
            return mPos_stage1;
        } else if (_lifeStage == 2) {
            return mPos_stage2;
        }else if (_lifeStage == 3) {
            return mPos_stage3;
        } else {
            return mPos_stage3;
        }
    }
}
