/*
 * Static configuration tables: seven prefab names beside seven sample rates of 15, and eight
 * action names beside eight wrap-mode integers.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimDataConfig
{ 
    public static List<string> removeSkinnedMeshRenderPfbNames = new List<string>() {"m_001", "m_003", "m_008", "m_023", "m_024", "m_026", "m_002" };
    public static List<int> sampleFramesPerSecond = new List<int>() { 15, 15, 15, 15, 15, 15, 15};//帧率越低数据越小

    public static string[] actNameArr = new string[] { "appear", "attack", "dead", "idle", "run", "skill", "skill1", "hurt" };
    public static int[] actWrapModeArr = new int[]    { 0,          0,        0,      2,      2,      0,       0,         0};
}
