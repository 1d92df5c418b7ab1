/*
 * Walks a grid of points that fills a box centred on the static centre coordinates, stepping by
 * space along each axis; all sizes are static fields shared by every instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetMatrix : MonoBehaviour
{
    public static float space = 1;
    public static float boxWidth = 21;
    public static float boxHeight = 12;
    public static float boxDepth = 15;
    public static float centerX, centerY, centerZ;

    public static List<Vector3> matrix;

    void Start()
    {
        // With the defaults, each axis starts half a box below the centre, giving 21 x 12 x 15 =
        // 3780 inner steps.
        float x = centerX - boxWidth / 2;
        while (x < centerX + boxWidth / 2)
        {
            float y = centerY - boxHeight / 2;
            while (y < centerY + boxHeight / 2)
            {
                float z = centerZ - boxDepth / 2;
                while (z < centerZ + boxDepth / 2)
                {
                    z += space;
                }
                y += space;
            }
            x += space;
        }
    }
    void Update() 
    {
    }
}
