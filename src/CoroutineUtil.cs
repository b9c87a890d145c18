/*
 * Coroutine that waits the given seconds of real time, ignoring Time.timeScale, checking once per
 * frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class CoroutineUtil {
    public static IEnumerator WaitForRealSeconds(float time) {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time) {
            yield return null;
        }
    }
}
