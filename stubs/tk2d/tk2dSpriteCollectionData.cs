// Stand-in for 2D Toolkit's tk2dSpriteCollectionData (a sprite collection): only the type, named by
// tk2dRuntime/ISpriteCollectionForceBuild.cs.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }
