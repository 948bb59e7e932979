/*
 * Each LateUpdate resizes the LineRenderer to posList's count and copies every point, so the line
 * follows the list each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawLine : MonoBehaviour {
    private LineRenderer lineRender;
    private List<Vector3> posList = new List<Vector3>();

    void Start() {
        lineRender = GetComponent<LineRenderer>();
    }

    void LateUpdate() {
        int count = posList.Count;
        lineRender.positionCount = count;
        for (int i = 0; i < count; i++) {
            lineRender.SetPosition(i, posList[i]);
        }
    }
}
