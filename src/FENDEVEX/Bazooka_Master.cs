using UnityEngine;

namespace FENDEVEX
{
	/// <summary>
	/// The bazooka's event hub. The other bazooka and rocket scripts subscribe here instead of
	/// calling each other. Each Call method raises its event only when something is subscribed.
	/// </summary>
	public class Bazooka_Master : MonoBehaviour
	{
		public delegate void GeneralEventHandler();
		public event GeneralEventHandler OnPlayerInputBazooka;						//The player fires a loaded bazooka.
		public event GeneralEventHandler OnRequestReload;							//The player asks for a reload.
		public event GeneralEventHandler OnRequestBazookaReset;						//Ends a running reload.
		public event GeneralEventHandler OnBazookaNotUsable;						//The player fires an unloaded bazooka.

		public delegate void AmmoEventHandler(int currentAmmo, int carriedAmmo);
		public event AmmoEventHandler OnAmmoChanged;								//The magazine or the carried ammo changed.

		public bool IsReloading;													//A reload is running.
		public bool BazookaIsLoaded;												//A rocket is ready to fire.




		public void CallEventPlayerInputBazooka()
		{
			if(OnPlayerInputBazooka != null)
			{
				OnPlayerInputBazooka();
			}
		}




		public void CallEventRequestReload()
		{
			if(OnRequestReload != null)
			{
				OnRequestReload();
			}
		}




		public void CallEventRequestBazookaReset()
		{
			if(OnRequestBazookaReset != null)
			{
				OnRequestBazookaReset();
			}
		}




		public void CallEventBazookaNotUsable()
		{
			if(OnBazookaNotUsable != null)
			{
				OnBazookaNotUsable();
			}
		}




		public void CallEventAmmoChanged(int currentAmmo, int carriedAmmo)
		{
			if(OnAmmoChanged != null)
			{
				OnAmmoChanged(currentAmmo, carriedAmmo);
			}
		}
}
}
