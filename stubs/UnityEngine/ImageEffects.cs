// Stand-ins for the image effects of Unity's Standard Assets that menuScript switches on and off.
// Nothing is drawn: each is only a Behaviour whose enabled flag the options set.
using UnityEngine;

public class Bloom : MonoBehaviour { }
public class ContrastEnhance : MonoBehaviour { }
public class AntialiasingAsPostEffect : MonoBehaviour { }
