using UnityEngine;

/// <summary>
/// The gameplay scene's manager. On the way back to the menu it says whether the player asked for
/// the next mission or for the store.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
	public static bool isNextMission;
	public static bool isShop;
}
