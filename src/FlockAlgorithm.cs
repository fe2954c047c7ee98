/*
 * Defines two selectable values, Linear and ByCurve, with no behavior attached.
 */
using UnityEngine;

public enum FlockAlgorithm
{
    Linear,
    ByCurve
}
