/*
 * Holds one grid cell's state flags, world position and the rail object placed on it.
 */
using UnityEngine;

public struct Cell{
    public  bool Train; 
    public  bool Town;
    public  bool VisitedTown;
    public  bool Constructable;
    public  bool Available;
    public Vector3 Position;
    public GameObject Rail;
}
