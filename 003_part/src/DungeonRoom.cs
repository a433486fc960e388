/*
 * Describes a room as floor grid cells plus placement flags and required objects. The tutorial
 * room is a 6 by 2 block of cells from (0,0) to (5,1), with the hero on (0,0).
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DungeonRoom
{
    public List<Vector2> floorVectors = new List<Vector2>();

    public bool placeTraps;
    public bool placeDoors;
    public bool placeMonsters;
    
    public List<GameObject> requiredObjects = new List<GameObject>();
    
    public Vector2 heroVector;
    
    public static DungeonRoom CreateTutorialRoom()
    {
        var room = new DungeonRoom();
        room.heroVector = room.AddVector( 0, 0 );
        room.AddVector( 1, 0 );
        room.AddVector( 2, 0 );
        room.AddVector( 3, 0 );
        room.AddVector( 4, 0 );
        room.AddVector( 5, 0 );
        room.AddVector( 0, 1 );
        room.AddVector( 1, 1 );
        room.AddVector( 2, 1 );
        room.AddVector( 3, 1 );
        room.AddVector( 4, 1 );
        room.AddVector( 5, 1 );
        
        return room;
    }
    
    /// <summary>
    /// Returns the new cell so a caller can keep it, as the tutorial room does for the hero.
    /// Duplicate cells are not checked.
    /// </summary>
    public Vector2 AddVector( int x, int y )
    {
        var v = new Vector2( x, y );
        floorVectors.Add( v );
        return v;
    }

}
