using UnityEngine;

namespace FENDEVEX
{
	/// <summary>
	/// The game's event hub: the end of the game, lost or won.
	/// </summary>
	public class GameManager_Master : MonoBehaviour
	{
		public delegate void GameManagerEventHandler();
		public event GameManagerEventHandler OnGameOver;							//The player is lost.
		public event GameManagerEventHandler OnVictory;								//The monster is defeated.




		public void CallEventGameOver()
		{
			if(OnGameOver != null)
			{
				OnGameOver();
			}
		}




		public void CallEventVictory()
		{
			if(OnVictory != null)
			{
				OnVictory();
			}
		}
}
}
