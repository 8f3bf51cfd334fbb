using UnityEngine;
using System.Collections.Generic;

namespace FENDEVEX
{
	/// <summary>
	/// All the ammo the player carries, one entry for each kind. A gun draws from the entry whose
	/// ammoName equals its own.
	/// </summary>
	public class Player_AmmoBox : MonoBehaviour
	{
		[System.Serializable]
		public class AmmoTypes
		{
			public string ammoName;													//The name a gun asks for.
			public int ammoCurrentCarried;											//How much of this ammo is carried.
		}

		public List<AmmoTypes> typesOfAmmunition = new List<AmmoTypes>();			//Every kind of ammo the player carries.
}
}
