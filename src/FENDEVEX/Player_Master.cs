using UnityEngine;

namespace FENDEVEX
{
	/// <summary>
	/// The player's event hub.
	/// </summary>
	public class Player_Master : MonoBehaviour
	{
		public delegate void GeneralEventHandler();
		public event GeneralEventHandler OnAmmoChanged;								//The player's ammo changed, so the guns refresh their UI.




		public void CallEventAmmoChanged()
		{
			if(OnAmmoChanged != null)
			{
				OnAmmoChanged();
			}
		}
}
}
