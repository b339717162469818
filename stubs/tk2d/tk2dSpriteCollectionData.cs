// Stand-in for 2D Toolkit's sprite collection data: the empty class that ISpriteCollectionForceBuild names.
// Not 2D Toolkit's code.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
