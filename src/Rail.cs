/*
 * Pairs a rail object with an integer probability and sprite, and names seven track shapes.
 */
using UnityEngine;

public struct Rail
{
    public GameObject rail;
    public int probability;
    public Sprite image;
}

public enum TrackType
{
    straightUP, straightSide, upToRight, upToLeft, downToRight, downToLeft, cross
}
