using UnityEngine;

/// <summary>
/// Places the next track piece ahead of the truck when it passes a Platform_Creator.
/// </summary>
public class TrackManager : MonoSingleton<TrackManager>
{
    // the three spawn points ahead, set by the Platform_Creator that was passed
    public Transform[] _randomtrackTransform;
    // the pieces that get moved ahead
    public GameObject[] TrackPieces;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Moves a random piece, other than TrackPieces[creatorId] (the piece being driven on), to one
    /// of the three spawn points and activates it.
    /// </summary>
    public void CreateRandomTrack(int creatorId)
    {
        if (TrackPieces.Length == 0)
        {
            return;
        }
        int piece;
        if (creatorId >= 0 && creatorId < TrackPieces.Length && TrackPieces.Length > 1)
        {
            // One draw over the other pieces: indices from creatorId up shift by one.
            piece = Random.Range(0, TrackPieces.Length - 1);
            if (piece >= creatorId)
            {
                piece++;
            }
        }
        else
        {
            piece = Random.Range(0, TrackPieces.Length);
        }
        TrackPieces[piece].transform.position = _randomtrackTransform[Random.Range(0, 3)].position;
        TrackPieces[piece].SetActive(true);
    }
}
