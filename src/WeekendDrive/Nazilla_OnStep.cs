using UnityEngine;

namespace WeekendDrive{
    // attach to: nazilla master; required by Nazilla_Master, nothing calls into it yet
    public class Nazilla_OnStep : MonoBehaviour {
    }
}
