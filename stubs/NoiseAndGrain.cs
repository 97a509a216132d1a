// Stand-in for the camera noise effect (NoiseAndGrain) of the engine's standard assets, a renderer's part:
// it draws nothing and keeps the intensity that PersoScript sets.
using UnityEngine;

public class NoiseAndGrain : MonoBehaviour
{
	public float generalIntensity;
}
