// Stand-in for Unity's standard first-person input script: empty, since the game calls no member of it.
using UnityEngine;

public class FPSInputController : MonoBehaviour { }
