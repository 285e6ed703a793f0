using UnityEngine;

// The screen between rounds. FlipChartController holds a reference to it; nothing calls it.
public class NewRoundScreenController : MonoBehaviour
{
}
