using UnityEngine;

namespace FENDEVEX
{
	/// <summary>
	/// Turns the player's buttons into the bazooka's events: Mouse0 fires, R reloads. Firing an
	/// unloaded bazooka raises OnBazookaNotUsable instead, which Bazooka_Ammo answers with a reload.
	/// </summary>
	public class Bazooka_StandardInput : MonoBehaviour
	{
		private Bazooka_Master bazookaMasterScript;									//References this object's master script.




		private void Start()
		{
			SetInitialReferences();
		}




		private void Update()
		{
			CheckIfBazookaShouldBeFired();
			CheckForReloadRequest();
		}




		private void SetInitialReferences()
		{
			bazookaMasterScript = GetComponent<Bazooka_Master>();
		}




		private void CheckIfBazookaShouldBeFired()
		{
			if(Input.GetKeyDown(KeyCode.Mouse0) && Time.timeScale > 0)					//A time scale of zero, as when paused, blocks firing.
			{
				if(bazookaMasterScript.BazookaIsLoaded)
				{
					bazookaMasterScript.CallEventPlayerInputBazooka();
				}

				else
				{
					bazookaMasterScript.CallEventBazookaNotUsable();
				}
			}
		}




		private void CheckForReloadRequest()
		{
			if(Input.GetKeyDown(KeyCode.R))
			{
				bazookaMasterScript.CallEventRequestReload();
			}
		}
}
}
