using UnityEngine;

/// <summary>
/// Value type pairing a position with a rotation; copied whenever it is assigned.
/// </summary>
public struct HistoryPlace {
    public Vector3 position;
    public Quaternion rotation;

    public HistoryPlace( Vector3 pos, Quaternion rot ) {
        this.position = pos;
        this.rotation = rot;
    }
}
