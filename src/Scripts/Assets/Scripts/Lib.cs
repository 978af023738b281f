/*
 * Linear rescaling helper. For example, `Map(5, 0, 10, 0, 100)` returns 50.
 */
using UnityEngine;

public static class Lib
{
    public static double Map(double x, double in_min, double in_max, double out_min, double out_max)
     {
       // If `in_min` equals `in_max`, this double division yields infinity or NaN instead of
       // throwing.
       return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
     }
}
