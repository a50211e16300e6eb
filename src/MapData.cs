/*
 * Value-type pair of integers x and y, copied on each assignment.
 */
using UnityEngine;

internal struct MapData {
    public int x;
    public int y;

    public MapData(int x, int y) {
        this.x = x;
        this.y = y;
    }

}
