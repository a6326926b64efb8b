// Stand-ins for the vehicle package's components, which GamePlay finds by name and enables; they do nothing.
// Driving is the host's "move" command.
using UnityEngine;

public class CarController : MonoBehaviour
{
}

public class CarAudio : MonoBehaviour
{
}

public class CarUserControl : MonoBehaviour
{
}
