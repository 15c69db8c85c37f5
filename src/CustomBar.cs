/*
 * Drives an NGUI progress bar that animates experience gains level by level. SetUpBar must run
 * first, because it stores the per-level curve, places the bar inside the current level's range
 * and fills the labels. UpdateBar queues a gain capped at the curve total. After an optional
 * delay, Update advances currentVal each frame, moves into the next level's range and fires
 * actionWhenLevelUp each time the bar fills, then fires actionWhenEnd at the target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CustomBar : MonoBehaviour {
    public UIProgressBar mBar;
    public UIProgressBar predictBar;
    public UILabel valueLb;
    public UILabel addValueLb;
    [HideInInspector]
    public int currentLevel;
    public float barMinimum = 0.015f;
    public float speedMax = 1.5f;
    public float speedMin = 0.35f;

    public List<EventDelegate> actionWhenEnd = new List<EventDelegate>();
    public List<EventDelegate> actionWhenLevelUp = new List<EventDelegate>();

    private float curMinVal;
    private float curMaxVal;

    private float currentVal;
    private float oldCurrentVal;
    private float startVal;
    /// <summary>
    /// Gain still to be animated; it shrinks each frame and is shown on the plus label.
    /// </summary>
    private float addedVal;
    private float finalTarVal;
    private float combineMaxVal;
    private int[] curve;
    private float time;
    private float speed;

    public bool isChanging { get; private set; }

    private bool CurveIsCombined;

    public void SetUpBar(int[] _curve, int _currentVal, bool CurveIsCombined = false) {
        isChanging = false;
        addedVal = 0;
        if (CurveIsCombined) {
            curve = ConvertToNormalCurve(_curve);
        } else {
            curve = _curve;
        }

        combineMaxVal = GetCombineMaxExp();

        curMinVal = LevelMinExp(_currentVal);
        curMaxVal = LevelMaxExp(_currentVal);
        currentVal = _currentVal;
        currentLevel = GetLevelFromExp(_currentVal);

        // Example with curve {0,100,200,300} and 150 experience: the range is 0 to 200, so the bar
        // shows 0.75.
        mBar.value = Mathf.Clamp((currentVal - curMinVal) / (curMaxVal - curMinVal), barMinimum, 1f);

        if (currentVal >= combineMaxVal) {
            mBar.value = 1;
        }

        UpdateLabelValue();
        UpdatePredictBar();
    }

    public void UpdateBar(int _addedVal, float delayStart = 0f) {
        if (_addedVal <= 0 || currentVal >= combineMaxVal) {
            if (_addedVal < 0) {
                Debug.Log("cannot smaller than 0");
            }

            EventDelegate.Execute(actionWhenEnd);
            return;
        }

        // Adds to any gain still pending, capped so the target never passes the curve total.
        addedVal = Mathf.Clamp(addedVal + _addedVal, 0f, combineMaxVal - currentVal);
        startVal = currentVal;
        finalTarVal = currentVal + addedVal;
        // Resumes from the fraction already shown, since time drives the lerp in Update.
        time = mBar.value;

        UpdatePredictBar();
        UpdateLabelValue();

        StartCoroutine(StartUpdateBarDelay(delayStart));
    }

    private IEnumerator StartUpdateBarDelay(float delay) {
        yield return new WaitForSeconds(delay);
        isChanging = true;
    }

    void Update() {
        if (!isChanging) {
            return;
        }

        // Eases out: speed falls from speedMax toward speedMin as the gain nears its target.
        speed = Mathf.Lerp(speedMax, speedMin, (currentVal - startVal) / (finalTarVal - startVal));

        oldCurrentVal = currentVal;
        time += 0.03f * speed;
        currentVal = Mathf.Lerp(curMinVal, curMaxVal, time);
        mBar.value = Mathf.Clamp((currentVal - curMinVal) / (curMaxVal - curMinVal), barMinimum, 1f);

        // Subtracts this frame's step so the plus label counts down.
        addedVal -= currentVal - oldCurrentVal;

        if (currentVal >= curMaxVal || mBar.value >= 1) {
            // At the curve total the bar stays full; otherwise the range moves to the next level
            // and the bar restarts near empty.
            if (currentVal >= combineMaxVal) {
                time = mBar.value = 1;
            } else {
                curMinVal = LevelMinExp((int) currentVal);
                curMaxVal = LevelMaxExp((int) currentVal);
                time = 0;
                mBar.value = barMinimum;
            }

            currentLevel = GetLevelFromExp((int) currentVal);
            UpdatePredictBar();
            EventDelegate.Execute(actionWhenLevelUp);
        }

        // Snaps to the exact target, since the last step may overshoot it.
        if (currentVal >= finalTarVal) {
            isChanging = false;
            currentVal = finalTarVal;
            addedVal = 0;
            mBar.value = Mathf.Clamp((currentVal - curMinVal) / (curMaxVal - curMinVal), barMinimum, 1f);
            EventDelegate.Execute(actionWhenEnd);
        }

        UpdateLabelValue();
    }

    private void UpdatePredictBar() {
        if (predictBar) {
            if (addedVal == 0) {
                predictBar.value = barMinimum;
            } else {
                // A target inside the current level shows its fraction; a target in a later level
                // fills the preview.
                if (finalTarVal >= curMinVal && finalTarVal < curMaxVal) {
                    predictBar.value = Mathf.Clamp((finalTarVal - curMinVal) / (curMaxVal - curMinVal), barMinimum, 1f);

                } else {
                    predictBar.value = 1;
                }
            }
        }
    }

    private void UpdateLabelValue() {
        if (valueLb) {
            valueLb.text = (int) currentVal + "/" + (int) curMaxVal;
        }

        if (addValueLb) {
            addValueLb.text = "+" + (int) addedVal;
        }
    }

    private int[] ConvertToNormalCurve(int[] _combinedCurve) {
        int[] result = _combinedCurve;

        // Walks backward because result is the input array itself: each entry becomes its
        // difference from the previous entry, which must still hold its cumulative value, so
        // {0,100,300} becomes {0,100,200}.
        for (int x = _combinedCurve.Length - 1; x > 0; x--) {
            if (x - 1 >= 0) {
                result[x] = _combinedCurve[x] - _combinedCurve[x - 1];
            }
        }

        return result;
    }

    //============================curve functions==================
    public int GetCombineMaxExp() {
        int TotalExp = 0;
        for (int i = 0; i < curve.Length; i++) {
            TotalExp += curve[i];
        }
        return TotalExp;
    }

    /// <summary>
    /// Sums LevelCurve(2), LevelCurve(3) and so on until the total exceeds EXP, then steps back one
    /// level; with curve {0,100,200,300}, 250 passes 200 but not 500, giving level 2.
    /// </summary>
    public int GetLevelFromExp(int EXP) {
        int level = 1;
        int exp = 0;

        EXP = Mathf.Clamp(EXP, 0, GetCombineMaxExp());
        while (exp <= EXP) {
            level++;
            exp += LevelCurve(level);
        }

        if (EXP >= GetCombineMaxExp()) {
            return level;
        }
        return level - 1;
    }

    public int GetExpMinByLevel(int LEVEL) {
        int nextlevel = 1;
        int exp = 0;
        while (nextlevel < LEVEL) {
            nextlevel++;
            exp += LevelCurve(nextlevel);
        }
        return exp;
    }

    public int LevelMinExp(int curExp) {
        int exp = 0;
        int nxtLv = 1;
        if (curExp <= 0) {
            return 0;
        }
        while (exp <= curExp) {
            nxtLv++;
            exp += LevelCurve(nxtLv);
        }
        return exp - LevelCurve(nxtLv);
    }

    /// <summary>
    /// Returns the running total just past curExp, clamped to the curve total, so the top level
    /// ends at the cap.
    /// </summary>
    public int LevelMaxExp(int curExp) {
        int exp = 0;
        int nxtLv = 1;
        while (exp <= curExp) {
            nxtLv++;
            exp += LevelCurve(nxtLv);
        }
        exp = Mathf.Clamp(exp, 0, GetCombineMaxExp());
        return exp;
    }

    /// <summary>
    /// Indexes past the curve reuse its last entry, so levels beyond the table keep the last cost.
    /// </summary>
    public int LevelCurve(int nextLv) {
        if (nextLv < 0) {
            Debug.Log("Next Lv Should not be < 0");
            return 0;
        }
        if (nextLv >= curve.Length) {
            nextLv = curve.Length - 1;
        }
        return curve[nextLv];
    }
}
