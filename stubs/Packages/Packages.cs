// Stand-ins for the asset-store packages that the scripts use (CameraShake, ExploderObject, AimIK)
// and for the helicopter's flight scripts (HelicopterController, ControlPanel). Shaking, breaking
// into fragments, aiming bones and flying are their makers' rendering and physics and are not
// rebuilt: each keeps what its callers set and prints what a player would see.
using UnityEngine;

namespace Thinksquirrel.CShake
{
    public class CameraShake : MonoBehaviour
    {
        public void CancelShake()
        {
            Engine.Print($"{name} camera shake cancelled");
        }
    }
}

namespace Exploder
{
    public class ExploderObject : MonoBehaviour
    {
        public void Explode()
        {
            Engine.Print($"{name} explodes");
        }
    }
}

namespace RootMotion.FinalIK
{
    public class AimIK : MonoBehaviour
    {
        public IKSolverAim solver = new IKSolverAim();
    }

    public class IKSolverAim
    {
        public Transform target;
    }
}

public class HelicopterController : MonoBehaviour
{
    public float EngineForce;
}

public class ControlPanel : MonoBehaviour { }
