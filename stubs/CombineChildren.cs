// Stand-in for the CombineChildren add-on script, which merges child meshes to save draw calls:
// renderer work with nothing to do here, so a component that does nothing.
using UnityEngine;

public class CombineChildren : MonoBehaviour
{
}
