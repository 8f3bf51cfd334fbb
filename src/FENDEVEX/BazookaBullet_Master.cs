using UnityEngine;

namespace FENDEVEX
{
	/// <summary>
	/// The rocket's own event hub, for what happens to the rocket itself rather than to the gun.
	/// </summary>
	public class BazookaBullet_Master : MonoBehaviour
	{
		public delegate void GeneralEventHandler();
		public event GeneralEventHandler OnBulletLaunched;							//The rocket has left the bazooka.




		public void CallEventBulletLaunched()
		{
			if(OnBulletLaunched != null)
			{
				OnBulletLaunched();
			}
		}
}
}
