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

		public delegate void HitEventHandler(Vector3 hitPosition, Transform hitTransform);
		public event HitEventHandler OnHitDefault;									//This rocket hit anything.
		public event HitEventHandler OnHitEnemy;									//An enemy is within this rocket's blast.




		public void CallEventBulletLaunched()
		{
			if(OnBulletLaunched != null)
			{
				OnBulletLaunched();
			}
		}




		public void CallEventHitDefault(Vector3 hitPosition, Transform hitTransform)
		{
			if(OnHitDefault != null)
			{
				OnHitDefault(hitPosition, hitTransform);
			}
		}




		public void CallEventHitEnemy(Vector3 hitPosition, Transform hitTransform)
		{
			if(OnHitEnemy != null)
			{
				OnHitEnemy(hitPosition, hitTransform);
			}
		}
}
}
