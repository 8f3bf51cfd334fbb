using UnityEngine;

namespace FENDEVEX
{
	/// <summary>
	/// The tags and the player that the other scripts read statically. The player is given here
	/// rather than found, because it sits inactive in the helicopter where no search finds it.
	/// </summary>
	public class GameManager_TagReferences : MonoBehaviour
	{
		public static string _playerTag = "Player";									//The player's tag, and its name.
		public static string _enemyTag = "Enemy";									//The tag of everything that takes damage as an enemy.
		public static GameObject _player;											//References this game's player.

		[SerializeField]
		[Tooltip("The player of this level, active or not.")]
		private GameObject player;													//The player as the level gives it.




		private void Awake()
		{
			SetInitialReferences();
		}




		private void SetInitialReferences()
		{
			_player = player;
		}
}
}
