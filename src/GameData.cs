using System;
using UnityEngine;
/// <summary>
/// Static, so scores outlive scene loads; only Reset clears them.
/// </summary>
public static class GameData
    
{
    public static int TotalStrokes { get; set; } = 0;

    // Array to store strokes for each hole
    public static int[] HoleStrokes { get; private set; } = new int[3];

    // Array to store par values for each hole
    public static int[] ParValues { get; private set; } = new int[] { 2, 5, 10 };

    // Method to add a stroke to a specific hole
    public static void AddStroke(int holeIndex)
    {
        // Out-of-range indices, such as -1 for the tutorial, are ignored and leave TotalStrokes
        // unchanged.
        if (holeIndex >= 0 && holeIndex < HoleStrokes.Length)
        {
            HoleStrokes[holeIndex]++;
            TotalStrokes++;
        }
    }

    // Method to reset all scores
    public static void Reset()
    {
        TotalStrokes = 0;
        for (int i = 0; i < HoleStrokes.Length; i++)
        {
            HoleStrokes[i] = 0;
        }
    }
}
