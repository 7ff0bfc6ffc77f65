/*
 * Per-object data for a bird: its theme, the way it faces in flight and a fly-away flag.
 */
using UnityEngine;

public class BabyBirdItem : MonoBehaviour 
{
    public RescueBirdTheme me;
    public FaceDirection faceFlyDirection = FaceDirection.LEFT;
    public bool flyAwayBird = false;
}
