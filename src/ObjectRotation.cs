using UnityEngine;

/// <summary>
/// The truck picked on the selection screen: 0 original, 1 blue, 2 green, 3 red. GameSetup paints
/// the level's truck with it.
/// </summary>
public class ObjectRotation : MonoBehaviour
{
	public static int selectCount;
}
